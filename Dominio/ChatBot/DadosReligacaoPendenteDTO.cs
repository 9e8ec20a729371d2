/*
 * Pairs a Data date with Urgencia, which is text, not a bool.
 */
using System;

namespace Dominio.ChatBot
{
    public class DadosReligacaoPendenteDTO
    {
        public DateTime Data { get; set; }
        public string Urgencia { get; set; }
    }
}
