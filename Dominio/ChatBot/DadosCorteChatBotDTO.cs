/*
 * Pairs a DataCorte date with an integer QtdeReavisos count.
 */
using System;

namespace Dominio.ChatBot
{
    public class DadosCorteChatBotDTO
    {
        public DateTime DataCorte { get; set; }
        public int QtdeReavisos { get; set; }
    }
}
