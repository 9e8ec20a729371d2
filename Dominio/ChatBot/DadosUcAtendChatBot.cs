/*
 * Holds a long CodigoUc with its Fone and Nome strings.
 */
namespace Dominio.ChatBot
{
    public class DadosUcAtendChatBot
    {
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public string Nome { get; set; }
    }
}
