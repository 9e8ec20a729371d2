/*
 * Summary of one CodigoFatura: a long NumeroDocumento, a Vencimento date and a decimal ValorTotal.
 */
using System;

namespace Dominio.ChatBot
{
    public class DadosFaturaChatBotDTO
    {
        public int CodigoFatura { get; set; }
        public long NumeroDocumento { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
