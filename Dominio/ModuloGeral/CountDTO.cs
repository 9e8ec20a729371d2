/*
 * Wraps one int, Count, as its entire payload.
 */
namespace Dominio.ModuloGeral
{
    public class CountDTO
    {
        public int Count { get; set; }
    }
}
