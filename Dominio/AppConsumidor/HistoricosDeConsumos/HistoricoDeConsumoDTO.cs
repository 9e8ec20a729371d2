/*
 * One consumption month per row; LeituraLida is a double and KwhReal a decimal, so arithmetic that
 * mixes them needs an explicit cast.
 */
using System;

namespace Dominio.AppConsumidor.HistoricosDeConsumos
{
    public class HistoricoDeConsumoDTO
    {
        public long Iduc { get; set; }
        public DateTime Competencia { get; set; }
        public string Ano { get; set; }
        public double LeituraLida { get; set; }
        public decimal KwhReal { get; set; }
        public int Idconsumidor { get; set; }
    }
}
