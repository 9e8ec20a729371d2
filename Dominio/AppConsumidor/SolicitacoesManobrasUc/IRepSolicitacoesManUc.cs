/*
 * Adds no members; it is IRepCon applied to SolicitacoesManUc.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.SolicitacoesManobrasUc
{
    public interface IRepSolicitacoesManUc : IRepCon<SolicitacoesManUc>
    {
    }
}
