/*
 * Repository for CrmNivelDeTensao records. Its Sequence override supplies the name
 * SEQ_ID_CRM_NIVEL_TENSAO to the RepCad base.
 */
using Dominio.Atendimentos.NiveisDeTensao;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.Atendimentos
{
    public class RepCrmNivelDeTensao : RepCad<CrmNivelDeTensao>, IRepCrmNivelDeTensao
    {
        public RepCrmNivelDeTensao(Contexto contexto) : base(contexto) { }
        public override string Sequence()
        {
            return "SEQ_ID_CRM_NIVEL_TENSAO";
        }
    }
}
