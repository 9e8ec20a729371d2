/*
 * Flat row of Grupo, consumption and demand per slot, ids, the Vcto, AnoMes and Pagto dates,
 * ValorTotal, Numero_Fiscal and two Icms values.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosRecuperarFaturasPorAnoDTO
    {
        public string Grupo { get; set; }
        public decimal ConsumoFaturado { get; set; }
        public decimal ConsumoFaturaConvencional { get; set; }
        public decimal ConsumoBrancaPonta { get; set; }
        public decimal ConsumoBrancaIntermediario { get; set; }
        public decimal ConsumoBrancaForaPonta { get; set; }
        public decimal ConsumoIrrigacao { get; set; }
        public decimal DemandaForaPonta { get; set; }
        public decimal DemandaPonta { get; set; }
        /// <summary>
        /// Iduc is a long and Idconsumidor an int, matching the same pair in HistoricoDeConsumoDTO.
        /// </summary>
        public long Iduc { get; set; }
        public int Idconsumidor { get; set; }
        public decimal ValorTotal { get; set; }
        public int Id { get; set; }
        public DateTime Vcto { get; set; }
        public int MotivoBaixa { get; set; }
        public DateTime AnoMes { get; set; }
        /// <summary>
        /// Pagto is a non-nullable DateTime, so a row with no payment date reads DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime Pagto { get; set; }
        public long Numero_Fiscal { get; set; }
        public string Retificado { get; set; }
        public int TipoCalculo { get; set; }
        public decimal Icms1 { get; set; }
        public decimal Icms2 { get; set; }
    }
}
