/*
 * Pairs two int codes: CodigoPostoAtendimentoWeb and CodigoEquipeWeb.
 */
namespace Dominio.ChatBot
{
    public class DadosEquipePostoAtendimentoWeb
    {
        public int CodigoPostoAtendimentoWeb { get; set; }
        public int CodigoEquipeWeb { get; set; }
    }
}
