/*
 * Groups CodigoUc, CodigoEquipeAtendimentoWeb, DataHoraGeracao, an int TipoReligacao, Observacao
 * and LigacaoEmConfianca, which is a string rather than a bool.
 */
using System;

namespace Dominio.ChatBot
{
    public class GeraReligacaoChatBotDTO
    {
        public long CodigoUc { get; set; }
        public int CodigoEquipeAtendimentoWeb { get; set; }
        public DateTime DataHoraGeracao { get; set; }
        public int TipoReligacao { get; set; }
        public string LigacaoEmConfianca { get; set; }
        public string Observacao { get; set; }
    }
}
