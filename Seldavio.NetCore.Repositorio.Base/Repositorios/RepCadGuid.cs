using System;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Seldavio.NetCore.Repositorio.Base.Repositorios
{
    /// <summary>
    /// Repository for entities with a Guid key: a record inserted without one gets a new Guid.
    /// </summary>
    public class RepCadGuid<T> : RepCon<T>, IRepCad<T> where T : EntidadeGuid
    {
        public RepCadGuid(Contexto contexto) : base(contexto)
        {
        }

        public virtual void Inserir(T obj)
        {
            if (obj.Id == Guid.Empty)
            {
                obj.Id = Guid.NewGuid();
            }

            ContextoRepositorio.Set<T>().Add(obj);
        }
    }
}
