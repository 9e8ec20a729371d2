/*
 * A repository that queries and inserts Usuario records; the caller saves.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.Usuarios
{
    public interface IRepUsuario : IRepCad<Usuario>
    {
    }
}
