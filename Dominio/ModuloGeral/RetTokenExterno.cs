/*
 * Wraps a single external token string.
 */
namespace Dominio.ModuloGeral
{
    public class RetTokenExterno
    {
        public string TokenExterno { get; set; }
    }
}
