/*
 * Carries a single year as an int.
 */
namespace Dominio.ModuloGeral
{
    public class RecuperarAnosDTO
    {
        public int Ano { get; set; }
    }
}
