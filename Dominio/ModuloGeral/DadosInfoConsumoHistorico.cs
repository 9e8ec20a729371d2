/*
 * Combines a MesFaturamentoInicial to MesFaturamentoFinal range and a MediaMensal with a single
 * month's AnoMes, Consumo and ValorFatura in one record.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosInfoConsumoHistorico
    {
        public DateTime MesFaturamentoInicial { get; set; }
        public DateTime MesFaturamentoFinal { get; set; }
        public decimal MediaMensal { get; set; }
        public decimal Consumo { get; set; }
        public DateTime AnoMes { get; set; }
        public decimal ValorFatura { get; set; }
    }
}
