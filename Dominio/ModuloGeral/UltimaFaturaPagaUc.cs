/*
 * One paid invoice: its code, its month as a DateTime, the due date, the total and the payment
 * date.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class UltimaFaturaPagaUc
    {
        public int CodigoFatura { get; set; }
        public DateTime AnoMes { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal ValorTotal { get; set; }
        public DateTime DataPagamento { get; set; }
    }
}
