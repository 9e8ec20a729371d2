/*
 * Carries a single year as an int.
 */
namespace Dominio.ModuloGeral
{
    public class UltimoAnoAdimplenciaDTO
    {
        public int UltimoAnoAdimplencia { get; set; }
    }
}
