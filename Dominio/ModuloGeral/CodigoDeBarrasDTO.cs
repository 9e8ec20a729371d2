/*
 * Carries one string, LinhaDigitavel, and nothing else.
 */
namespace Dominio.ModuloGeral
{
    public class CodigoDeBarrasDTO
    {
        public string LinhaDigitavel { get; set; }
    }
}
