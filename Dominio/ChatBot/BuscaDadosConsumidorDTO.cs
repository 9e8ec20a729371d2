/*
 * Carries CodigoConsumidor together with its Nome and Inscricao strings.
 */
namespace Dominio.ChatBot
{
    public class BuscaDadosConsumidorDTO
    {
        public int CodigoConsumidor { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
    }
}
