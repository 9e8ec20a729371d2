/*
 * Adds no members; it is IRepCad specialised to CrmLogsImpressao.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.Atendimentos
{
    public interface IRepCrmLogsImpressao : IRepCad<CrmLogsImpressao>
    {
    }
}
