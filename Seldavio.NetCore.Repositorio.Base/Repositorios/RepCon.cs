using System.Linq;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Seldavio.NetCore.Repositorio.Base.Repositorios
{
    /// <summary>
    /// Read-only repository over one mapped entity.
    /// </summary>
    public class RepCon<T> : IRepCon<T> where T : class
    {
        protected readonly Contexto ContextoRepositorio;

        public RepCon(Contexto contexto)
        {
            ContextoRepositorio = contexto;
        }

        /// <summary>
        /// The tracked records, so that changes to them are saved with the context.
        /// </summary>
        public virtual IQueryable<T> Recuperar()
        {
            return ContextoRepositorio.Set<T>();
        }
    }
}
