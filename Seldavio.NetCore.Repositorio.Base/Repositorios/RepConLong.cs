using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Seldavio.NetCore.Repositorio.Base.Repositorios
{
    /// <summary>
    /// Read-only repository over an entity with a long key.
    /// </summary>
    public class RepConLong<T> : RepCon<T> where T : EntidadeLong
    {
        public RepConLong(Contexto contexto) : base(contexto)
        {
        }
    }
}
