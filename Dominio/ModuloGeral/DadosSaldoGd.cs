/*
 * Flat balance record with no logic: kWh balances for GdI, GdII and GdIII, each as a total plus
 * Np, Fp, Int and Irrig parts, then un-suffixed balances of the same five, MenorMes dates per
 * part, and labels.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosSaldoGd
    {
        /// <summary>
        /// Each Gd group repeats the pattern of total, Np, Fp, Int and Irrig; nothing here checks
        /// that the parts add up to the total.
        /// </summary>
        public decimal SaldoKwhGdI { get; set; }
        public decimal SaldoKwhNpGdI { get; set; }
        public decimal SaldoKwhFpGdI { get; set; }
        public decimal SaldoKwhIntGdI { get; set; }
        public decimal SaldoKwhIrrigGdI { get; set; }
        public decimal SaldoKwhGdII { get; set; }
        public decimal SaldoKwhNpGdII { get; set; }
        public decimal SaldoKwhFpGdII { get; set; }
        public decimal SaldoKwhIntGdII { get; set; }
        public decimal SaldoKwhIrrigGdII { get; set; }
        public decimal SaldoKwhGdIII { get; set; }
        public decimal SaldoKwhNpGdIII { get; set; }
        public decimal SaldoKwhFpGdIII { get; set; }
        public decimal SaldoKwhIntGdIII { get; set; }
        public decimal SaldoKwhIrrigGdIII { get; set; }
        public decimal SaldoExpirarMes { get; set; }
        /// <summary>
        /// The MenorMes fields cover the same five parts, but the last two drop Kwh from their
        /// names: MenorMesInt and MenorMesIrrig.
        /// </summary>
        public DateTime MenorMesKwh { get; set; }
        public DateTime MenorMesKwhNp { get; set; }
        public DateTime MenorMesKwhFp { get; set; }
        public DateTime MenorMesInt { get; set; }
        public DateTime MenorMesIrrig { get; set; }
        public decimal SaldoKwh { get; set; }
        public decimal SaldoKwhNp { get; set; }
        public decimal SaldoKwhFp { get; set; }
        public decimal SaldoKwhIrrig { get; set; }
        public decimal SaldoKwhInt { get; set; }
        public string NomeConsumidor { get; set; }
        public DateTime AnoMes { get; set; }
        public DateTime VencimentoSaldo { get; set; }
        public DateTime Ano_Mes_Saida { get; set; }
    }
}
