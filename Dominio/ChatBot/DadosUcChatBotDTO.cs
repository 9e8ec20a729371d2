/*
 * Same fields as RetDadosUcChatBotDTO, but here Ligada is a string and CortadaFaltaPagto,
 * TemAutoLeitura, QuedaEnergiaAberta and PossuiDebitos are ints where that class uses bools.
 */
namespace Dominio.ChatBot
{
    public class DadosUcChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
        public string Ligada { get; set; }
        public int CortadaFaltaPagto { get; set; }
        public int TemAutoLeitura { get; set; }
        public int QuedaEnergiaAberta { get; set; }
        public int CodigoConsumidor { get; set; }
        public int PossuiDebitos { get; set; }
    }
}
