/*
 * One long-keyed row of billing-simulation inputs for a consumer and competence: seasonal and
 * conventional consumption, Branca percentages and consumption, Bt consumption, contracted limits,
 * and tariff, class and flag fields.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// The Id is a long, inherited from EntidadeLong.
    /// </summary>
    public class SimulacaoFaturamentoTmp : EntidadeLong
    {
        /// <summary>
        /// The Saz fields come in Reservado, Fp and Np variants for Dmcr, Ufer, Kw and Kwh, with a
        /// single Kvarh.
        /// </summary>
        public decimal ConsumoSazDmcrReservado { get; set; }
        public decimal ConsumoSazUferReservado { get; set; }
        public decimal ConsumoSazKwReservado { get; set; }
        public decimal ConsumoSazKwhReservado { get; set; }
        public decimal ConsumoSazDmcrFp { get; set; }
        public decimal ConsumoSazDmcrNp { get; set; }
        public decimal ConsumoSazUferFp { get; set; }
        public decimal ConsumoSazUferNp { get; set; }
        public decimal ConsumoSazKvarh { get; set; }
        public decimal ConsumoSazKwFp { get; set; }
        public decimal ConsumoSazKwhFp { get; set; }
        public decimal ConsumoSazKwNp { get; set; }
        public decimal ConsumoSazKwhNp { get; set; }
        /// <summary>
        /// The Conv fields have a Reservado variant and one unsplit value for each unit, plus
        /// Kvarh, with no Fp or Np split.
        /// </summary>
        public decimal ConsumoConvDmcrReservado { get; set; }
        public decimal ConsumoConvUferReservado { get; set; }
        public decimal ConsumoConvKwReservado { get; set; }
        public decimal ConsumoConvKwhReservado { get; set; }
        public decimal ConsumoConvDmcr { get; set; }
        public decimal ConsumoConvUfer { get; set; }
        public decimal ConsumoConvKvarh { get; set; }
        public decimal ConsumoConvKw { get; set; }
        public decimal ConsumoConvKwh { get; set; }
        /// <summary>
        /// Branca percentages cover Irrigacao, Fp, Int and Np; the consumption fields repeat these
        /// slots and add Reativo and Kwh.
        /// </summary>
        public decimal PercentualBrancaIrrigacao { get; set; }
        public decimal PercentualBrancaFp { get; set; }
        public decimal PercentualBrancaInt { get; set; }
        public decimal PercentualBrancaNp { get; set; }
        public decimal ConsumoBrancaReativo { get; set; }
        public decimal ConsumoBrancaIrrigacao { get; set; }
        public decimal ConsumoBrancaFp { get; set; }
        public decimal ConsumoBrancaInt { get; set; }
        public decimal ConsumoBrancaNp { get; set; }
        public decimal ConsumoBrancaKwh { get; set; }
        /// <summary>
        /// The Bt consumption fields are Irrigacao, Reativo and Kwh only.
        /// </summary>
        public decimal ConsumoBtIrrigacao { get; set; }
        public decimal ConsumoBtReativo { get; set; }
        public decimal ConsumoBtKwh { get; set; }
        /// <summary>
        /// The contracted limit and quantity, each given for Fp and for Np.
        /// </summary>
        public decimal LimiteContratadaFp { get; set; }
        public decimal QtdeContratadaFp { get; set; }
        public decimal LimiteContratadaNp { get; set; }
        public decimal QtdeContratadaNp { get; set; }
        /// <summary>
        /// Flags are strings, while Modalidade, EnergiaIrrigacao and the two Tsee fields are ints.
        /// </summary>
        public string Tributado { get; set; }
        public string Fase { get; set; }
        public int Modalidade { get; set; }
        public string PerdaTrans { get; set; }
        public string LeituraSazonal { get; set; }
        public int EnergiaIrrigacao { get; set; }
        public string CobrarQh { get; set; }
        public string TipoMedQh { get; set; }
        public int QtdeFamiliasTsee { get; set; }
        public int TipoBeneficioTsee { get; set; }
        /// <summary>
        /// CodigoTarifa is a string, while the class and subclass codes are ints.
        /// </summary>
        public string CodigoTarifa { get; set; }
        public int CodigoSubclasse { get; set; }
        public int CodigoClasse { get; set; }
        /// <summary>
        /// DataLeitura and Competencia are not nullable, so each holds DateTime.MinValue until it
        /// is set.
        /// </summary>
        public DateTime DataLeitura { get; set; }
        public string Grupo { get; set; }
        public DateTime Competencia { get; set; }
        /// <summary>
        /// The consumer code, the same field Uc and RetDadosSimulacaoFaturamentoDTO carry.
        /// </summary>
        public int CodigoConsumidor { get; set; }
    }
}
