using System;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Seldavio.NetCore.Repositorio.Base.Repositorios
{
    /// <summary>
    /// Repository that registers records with an int key. Inserir only adds to the context: the
    /// caller saves.
    /// </summary>
    public class RepCad<T> : RepCon<T>, IRepCad<T> where T : Entidade
    {
        public RepCad(Contexto contexto) : base(contexto)
        {
        }

        public virtual void Inserir(T obj)
        {
            GeraIdSequenceTenant(obj);
            ContextoRepositorio.Set<T>().Add(obj);
        }

        /// <summary>
        /// Takes the id from the database sequence that Sequence names; with none, the id stays as
        /// given.
        /// </summary>
        public virtual void GeraIdSequenceTenant(T obj)
        {
            var sequence = Sequence();
            if (!string.IsNullOrEmpty(sequence))
            {
                obj.Id = Convert.ToInt32(MultiBancoRepositorioBase.Escalar(ContextoRepositorio, "select " + sequence + ".nextval from dual"));
            }
        }

        public virtual string Sequence()
        {
            return string.Empty;
        }
    }
}
