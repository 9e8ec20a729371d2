/*
 * Pairs two int codes, CodigoSolicitacao and CodigoServico.
 */
namespace Dominio.ChatBot
{
    public class DadosServicoGeradoReligacaoChatBotDTO
    {
        public int CodigoSolicitacao { get; set; }
        public int CodigoServico { get; set; }
    }
}
