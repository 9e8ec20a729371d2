/*
 * Bool-typed counterpart of DadosUcChatBotDTO with identical names; each bool defaults to false,
 * so a flag that was never set reads the same as an explicit false.
 */
namespace Dominio.ChatBot
{
    public class RetDadosUcChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
        public bool Ligada { get; set; }
        public bool CortadaFaltaPagto { get; set; }
        public bool TemAutoLeitura { get; set; }
        public bool QuedaEnergiaAberta { get; set; }
        public int CodigoConsumidor { get; set; }
        public bool PossuiDebitos { get; set; }
    }
}
