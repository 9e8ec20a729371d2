/*
 * Two decimal values and two deadline dates, paired by the Normal and Urgencia suffixes in their
 * names.
 */
using System;

namespace Dominio.ChatBot
{
    public class DadosReligacaoDTO
    {
        public decimal ValorReligacaoNormal { get; set; }
        public decimal ValorReligacaoUrgencia { get; set; }
        public DateTime DataPrazoReligacaoNormal { get; set; }
        public DateTime DataPrazoReligacaoUrgencia { get; set; }
    }
}
