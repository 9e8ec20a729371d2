/*
 * Stores CrmUcAdd records whose ids are assigned in code. Inserir first calls GeraIdCrmUcAdd,
 * which sets the id to one above the highest id found in the database or among entities the
 * context already tracks, and then passes the object to the base insert.
 */
using Dominio.ModuloGeral;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Repositorio.Infra;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepCrmUcAdd : RepCad<CrmUcAdd>, IRepCrmUcAdd
    {
        private readonly Contexto _contexto;
        public RepCrmUcAdd(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        public override void GeraIdSequenceTenant(CrmUcAdd obj) { }

        public override string Sequence() { return string.Empty; }

        /// <summary>
        /// Checking Local as well as the database keeps ids distinct across inserts made before
        /// SaveChanges; for example, a database maximum of 10 and a tracked maximum of 12 give 13.
        /// </summary>
        public void GeraIdCrmUcAdd(CrmUcAdd obj)
        {
            var idCrmBanco = 0;
            
            if(_contexto.Set<CrmUcAdd>().AsNoTracking().Any())
            {
                idCrmBanco = _contexto.Set<CrmUcAdd>().AsNoTracking().Max(p => p.Id);
            }

            var idCrmLocal = 0;

            if (_contexto.Set<CrmUcAdd>().Local.Any())
            {
                idCrmLocal = _contexto.Set<CrmUcAdd>().Local.Max(p => p.Id);
            }

            if (idCrmBanco > idCrmLocal)
            {
                obj.Id = idCrmBanco + 1;
            }
            else
            {
                obj.Id = idCrmLocal + 1;
            }
        }

        public override void Inserir(CrmUcAdd obj)
        {
            GeraIdCrmUcAdd(obj);
            base.Inserir(obj);
        }
    }
}
