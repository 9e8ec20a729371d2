/*
 * Carries one UC code, long like Uc's key.
 */
namespace Dominio.ModuloGeral
{
    public class ResBuscaAvisosComFaturasAbertasDTO
    {
        public long CodigoUc { get; set; }
    }
}
