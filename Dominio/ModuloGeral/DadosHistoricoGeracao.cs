/*
 * Row with Acao, AnoMesEntrada and AnoMesSaida, a decimal QtdeKwh, Canal, four ValorCredito
 * amounts and an Acumulado total.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosHistoricoGeracao
    {
        public int CodigoSequencial { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public string Acao { get; set; }
        /// <summary>
        /// A string kept beside the DateTime AnoMesEntrada; nothing here keeps the two consistent.
        /// </summary>
        public string AnoMesEntradaOriginal { get; set; }
        public DateTime AnoMesEntrada { get; set; }
        public DateTime AnoMesSaida { get; set; }
        public decimal QtdeKwh { get; set; }
        public int Canal { get; set; }
        public string DescricaoHistorico { get; set; }
        /// <summary>
        /// Non-nullable long, so when unset it reads 0 rather than null.
        /// </summary>
        public long CodigoUcTransferencia { get; set; }
        public decimal ValorCreditoC1 { get; set; }
        public decimal ValorCreditoC2 { get; set; }
        public decimal ValorCreditoC3 { get; set; }
        public decimal ValorCreditoC4 { get; set; }
        public decimal Acumulado { get; set; }
        public int GrupoTransicaoLei14300 { get; set; }
    }
}
