/*
 * Carries one UC code, long like Uc's key.
 */
namespace Dominio.Usuarios
{
    public class UcsAdicionaisUsuarioDTO
    {
        public long CodigoUc { get; set; }
    }
}
