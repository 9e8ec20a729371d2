/*
 * No members of its own; everything comes from IRepCad<CrmNivelDeTensao>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.Atendimentos.NiveisDeTensao
{
    public interface IRepCrmNivelDeTensao : IRepCad<CrmNivelDeTensao>
    {
    }
}
