/*
 * Stores CrmLogsImpressao records, giving each new row an Id the code computes itself, because the
 * tenant and sequence hooks are overridden to do nothing. Inserir numbers the object first and
 * only then calls the RepCad base insert.
 */
using Dominio.Atendimentos;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.Atendimentos
{
    public class RepCrmLogsImpressao : RepCad<CrmLogsImpressao>, IRepCrmLogsImpressao
    {

        private readonly Contexto _contexto;

        public RepCrmLogsImpressao(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }

        public override void GeraIdSequenceTenant(CrmLogsImpressao obj)
        {
            //Tenant não é utilizado
        }
        public override string Sequence()
        {
            //Sequence não é utilizado
            return string.Empty;
        }

        /// <summary>
        /// The code takes the larger of the highest saved Id, read without tracking, and the
        /// highest Id among entities already tracked, then adds one. Example: 12 saved and 15
        /// tracked give 16; 12 saved and nothing tracked give 13.
        /// </summary>
        public void GeraIdCrmLogsImpressao(CrmLogsImpressao obj)
        {
            int maiorIdBanco = 0;
            if (_contexto.Set<CrmLogsImpressao>().AsNoTracking().Any())
            {
                maiorIdBanco = _contexto.Set<CrmLogsImpressao>().AsNoTracking().Max(p => p.Id);
            }

            int maiorIdObjeto = 0;
            if (_contexto.Set<CrmLogsImpressao>().Local.Any())
            {
                maiorIdObjeto = _contexto.Set<CrmLogsImpressao>().Local.Max(p => p.Id);
            }

            if (maiorIdBanco > maiorIdObjeto)
            {
                obj.Id = maiorIdBanco + 1;
                return;
            }

            obj.Id = maiorIdObjeto + 1;
        }
        public override void Inserir(CrmLogsImpressao obj)
        {
            GeraIdCrmLogsImpressao(obj);
            base.Inserir(obj);
        }
    }
}
