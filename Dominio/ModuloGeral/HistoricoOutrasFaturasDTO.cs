/*
 * One invoice row: barcode text, due date, decimal amount, a string flag for receiving the bill,
 * and four legend lines.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class HistoricoOutrasFaturasDTO
    {
        public string Barra { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal ValorFatura { get; set; }
        public string RecebeBloqueto { get; set; }
        public string Legenda1 { get; set; }
        public string Legenda2 { get; set; }
        public string Legenda3 { get; set; }
        public string Legenda4 { get; set; }
    }
}
