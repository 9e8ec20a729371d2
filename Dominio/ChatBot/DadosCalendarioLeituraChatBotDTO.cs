/*
 * Pairs an optional ProximaLeitura date with a decimal LeituraAtualKwh.
 */
using System;

namespace Dominio.ChatBot
{
    public class DadosCalendarioLeituraChatBotDTO
    {
        public DateTime? ProximaLeitura { get; set; }
        public decimal LeituraAtualKwh { get; set; }
    }
}
