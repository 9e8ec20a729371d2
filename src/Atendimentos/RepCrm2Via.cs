/*
 * Stores Crm2Via records and numbers each new one itself instead of using a tenant or sequence.
 * Inserir assigns the Id and then hands the object to the RepCad base insert.
 */
using Dominio.Atendimentos;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.Atendimentos
{
    public class RepCrm2Via : RepCad<Crm2Via>, IRepCrm2Via
    {

        private readonly Contexto _contexto;
        public RepCrm2Via(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }

        public override void GeraIdSequenceTenant(Crm2Via obj)
        {
            //Tenant não é utilizado
        }
        public override string Sequence()
        {
            //Sequence não é utilizado
            return string.Empty;
        }

        /// <summary>
        /// The new Id is one more than the highest Id in the table or among entities the context
        /// already tracks. Example: database max 40 and tracked max 42 give 43; an empty table with
        /// nothing tracked gives 1. Reading Local keeps Ids distinct across several inserts before
        /// one save.
        /// </summary>
        public void GeraIdCrm2Via(Crm2Via obj)
        {
            int maiorIdBanco = 0;
            if (_contexto.Set<Crm2Via>().AsNoTracking().Any())
            {
                maiorIdBanco = _contexto.Set<Crm2Via>().AsNoTracking().Max(p => p.Id);
            }

            int maiorIdObjeto = 0;
            if (_contexto.Set<Crm2Via>().Local.Any())
            {
                maiorIdObjeto = _contexto.Set<Crm2Via>().Local.Max(p => p.Id);
            }

            if (maiorIdBanco > maiorIdObjeto)
            {
                obj.Id = maiorIdBanco + 1;
                return;
            }

            obj.Id = maiorIdObjeto + 1;
        }

        public override void Inserir(Crm2Via obj)
        {
            GeraIdCrm2Via(obj);
            base.Inserir(obj);
        }
    }
}
