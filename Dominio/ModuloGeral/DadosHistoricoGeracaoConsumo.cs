/*
 * A narrower row than DadosHistoricoGeracao: CodigoSequencial, Acao, both months, QtdeKwh, Canal
 * and Acumulado, plus a DataHora timestamp that the wider class lacks.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosHistoricoGeracaoConsumo
    {
        public int CodigoSequencial { get; set; }
        public string Acao { get; set; }
        public DateTime AnoMesEntrada { get; set; }
        public DateTime AnoMesSaida { get; set; }
        public decimal QtdeKwh { get; set; }
        public int Canal { get; set; }
        public decimal Acumulado { get; set; }
        public DateTime DataHora { get; set; }
    }
}
