/*
 * Stores LogConexao entries with ids computed in code. Inserir calls GeraIdLogConexao before the
 * base insert, which takes one more than the larger of the saved maximum and the maximum among
 * entities the context already tracks.
 */
using Dominio.ModuloGeral;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;


namespace Repositorio.ModuloGeral
{
    public class RepLogConexao : RepCad<LogConexao>, IRepLogConexao
    {
        private readonly Contexto _contexto;
        public RepLogConexao(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        public override string Sequence() { return string.Empty; }

        /// <summary>
        /// The Any checks keep Max off empty sets; with no rows saved or tracked, both values stay
        /// 0 and the first entry gets id 1.
        /// </summary>
        public void GeraIdLogConexao(LogConexao obj)
        {
            var idBanco = 0;
            
            if(_contexto.Set<LogConexao>().AsNoTracking().Any())
            {
                idBanco = _contexto.Set<LogConexao>().AsNoTracking().Max(p => p.Id);
            }

            var idLocal = 0;

            if (_contexto.Set<LogConexao>().Local.Any())
            {
                idLocal = _contexto.Set<LogConexao>().Local.Max(p => p.Id);
            }

            if (idBanco > idLocal)
            {
                obj.Id = idBanco + 1;
            }
            else
            {
                obj.Id = idLocal + 1;
            }
        }

         public override void Inserir(Dominio.ModuloGeral.LogConexao obj)
        {
            GeraIdLogConexao(obj);
            base.Inserir(obj);
        }
    }
}
