/*
 * Carries one string, PixEmvqrcode, with no other fields.
 */
namespace Dominio.ChatBot
{
    public class DadosPixDTO
    {
        public string PixEmvqrcode { get; set; }
    }
}
