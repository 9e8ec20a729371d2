/*
 * Adds a long-keyed record to the context after it takes the key from the Oracle sequence that
 * Sequence names. When Sequence gives an empty string, as it does unless a subclass overrides it,
 * the caller's Id is kept. The record is written only when the caller saves the context.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Seldavio.NetCore.Repositorio.Base.Repositorios
{
    /// <summary>
    /// RepCad for entities with a long key.
    /// </summary>
    public class RepCadLong<T> : RepConLong<T>, IRepCad<T> where T : EntidadeLong
    {
        public RepCadLong(Contexto contexto) : base(contexto)
        {
        }

        public virtual void Inserir(T obj)
        {
            GeraIdSequenceTenant(obj);
            ContextoRepositorio.Set<T>().Add(obj);
        }

        public virtual void GeraIdSequenceTenant(T obj)
        {
            var sequence = Sequence();
            if (!string.IsNullOrEmpty(sequence))
            {
                obj.Id = Convert.ToInt64(MultiBancoRepositorioBase.Escalar(ContextoRepositorio, "select " + sequence + ".nextval from dual"));
            }
        }

        public virtual string Sequence()
        {
            return string.Empty;
        }
    }
}
