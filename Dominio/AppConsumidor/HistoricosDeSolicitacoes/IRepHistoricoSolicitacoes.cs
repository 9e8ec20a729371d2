/*
 * Adds no members; it is IRepCon specialised to HistoricoSolicitacoes.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.HistoricosDeSolicitacoes
{
    public interface IRepHistoricoSolicitacoes : IRepCon<HistoricoSolicitacoes>
    {
    }
}
