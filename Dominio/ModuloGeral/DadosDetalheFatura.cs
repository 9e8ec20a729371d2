/*
 * Flat record with no logic that carries dates, Grupo, Modalidade and per-slot readings, along
 * with consumption, Injetado, Demanda and Ufer figures, each in its own field.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosDetalheFatura
    {
        /// <summary>
        /// Every date here is a non-nullable DateTime, so a date the source lacks reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataApresentacao { get; set; }
        public string Grupo { get; set; }
        public int Modalidade { get; set; }
        /// <summary>
        /// An int, while LeituraSazonal and MicroGeracao beside it are strings, so each must be
        /// tested by its own type.
        /// </summary>
        public int EnergiaIrrigacao { get; set; }
        public string LeituraSazonal { get; set; }
        public DateTime DataProximaLeitura { get; set; }
        public DateTime DataLeituraAnterior { get; set; }
        public string MicroGeracao { get; set; }
        public DateTime DataLeitura { get; set; }
        /// <summary>
        /// Anterior and Atual readings come in matching sets for Convencional, NaPonta,
        /// Intermediario, ForaPonta and Irrigante; nothing here computes consumption from their
        /// difference.
        /// </summary>
        public decimal LeituraAnteriorConvencional { get; set; }
        public decimal LeituraAnteriorNaPonta { get; set; }
        public decimal LeituraAnteriorIntermediario { get; set; }
        public decimal LeituraAnteriorForaPonta { get; set; }
        public decimal LeituraAnteriorIrrigante { get; set; }
        public decimal LeituraAtualConvencional { get; set; }
        public decimal LeituraAtualNaPonta { get; set; }
        public decimal LeituraAtualIntermediario { get; set; }
        public decimal LeituraAtualForaPonta { get; set; }
        public decimal LeituraAtualIrrigante { get; set; }
        /// <summary>
        /// The Gd sets hold Np, Fp, Irrigante and Intermediario readings and, unlike the sets
        /// above, no Convencional one.
        /// </summary>
        public decimal LeituraAnteriorGdNp { get; set; }
        public decimal LeituraAnteriorGdFp { get; set; }
        public decimal LeituraAnteriorGdIrrigante { get; set; }
        public decimal LeituraAnteriorGdIntermediario { get; set; }
        public decimal LeituraAtualGdNp { get; set; }
        public decimal LeituraAtualGdFp { get; set; }
        public decimal LeituraAtualGdIrrigante { get; set; }
        public decimal LeituraAtualGdIntermediario { get; set; }
        public decimal ConsumoConvencional { get; set; }
        public decimal ConsumoBrancaNp { get; set; }
        public decimal ConsumoBrancaIntermediario { get; set; }
        public decimal ConsumoBrancaForaPonta { get; set; }
        public decimal ConsumoIrrigante { get; set; }
        public decimal InjetadoNaPonta { get; set; }
        public decimal InjetadoForaPonta { get; set; }
        public decimal InjetadoIrrigante { get; set; }
        public decimal InjetadoIntermediario { get; set; }
        /// <summary>
        /// The At figures exist only for NaPonta and ForaPonta, as consumption and as previous and
        /// current readings.
        /// </summary>
        public decimal ConsumoAtNaPonta { get; set; }
        public decimal ConsumoAtForaPonta { get; set; }
        public decimal LeituraAtualAtNaPonta { get; set; }
        public decimal LeituraAtualAtForaPonta { get; set; }
        public decimal LeituraAnteriorAtForaPonta { get; set; }
        public decimal LeituraAnteriorAtNaPonta { get; set; }
        public decimal DemandaNaPonta { get; set; }
        public decimal DemandaForaPonta { get; set; }
        public decimal DemandaMaxima { get; set; }
        public decimal UferNaPonta { get; set; }
        public decimal UferForaPonta { get; set; }
        public decimal DmcrMaxima { get; set; }
        public decimal TusdgGMaxima { get; set; }
        /// <summary>
        /// An int while the consumption fields beside it are decimals, so assigning one of them
        /// needs an explicit cast that drops the fraction: (int)123.9m gives 123.
        /// </summary>
        public int ConsumoFaturado { get; set; }
        public decimal ConsumoDiario { get; set; }
        public decimal ConstanteKwh { get; set; }
        public int DiasConsumo { get; set; }
    }
}
