/*
 * Stores supply requests. Each new request's id is one above the highest id found either in the
 * database or among entities already in the context. Inserir always runs that step before passing
 * the object to the base insert, and the sequence-based hooks are left empty.
 */
using System.Linq;
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Repositorio.ModuloGeral
{
    public class RepSolicitacaoFornecimento : RepCad<SolicitacaoFornecimento>, IRepSolicitacaoFornecimento
    {
        private readonly Contexto _contexto;

        public RepSolicitacaoFornecimento(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        public override void GeraIdSequenceTenant(SolicitacaoFornecimento obj)
        {
        }

        public override string Sequence()
        {
            return string.Empty;
        }

        /// <summary>
        /// Checking Local as well covers requests added but not yet saved, so two inserts before
        /// one save get distinct ids. For example, a database max of 10 and a local max of 12 give
        /// 13, and both sets empty give 1.
        /// </summary>
        public void GeraIdSolicitacaoFornecimento(SolicitacaoFornecimento obj)
        {
            var idBanco = 0;
            // The Any check comes first because Max over an empty int sequence throws.
            if (_contexto.Set<SolicitacaoFornecimento>().AsNoTracking().Any())
                idBanco = _contexto.Set<SolicitacaoFornecimento>().AsNoTracking().Max(p => p.Id);
            var idLocal = 0;
            if (_contexto.Set<SolicitacaoFornecimento>().Local.Any()) 
                idLocal = _contexto.Set<SolicitacaoFornecimento>().Local.Max(p => p.Id);

            // On a tie the else branch runs, which gives the same result, idLocal + 1.
            if (idBanco > idLocal)
                obj.Id = idBanco + 1;
            else obj.Id = idLocal + 1; 
        }

        public override void Inserir(SolicitacaoFornecimento obj)
        {
            GeraIdSolicitacaoFornecimento(obj);
            base.Inserir(obj);
        }
    }
}
