/*
 * Declares nothing itself; all members come from IRepCad<HistoricoDeConsumo>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.HistoricosDeConsumos
{
    public interface IRepHistoricoDeConsumo : IRepCad<HistoricoDeConsumo>
    {
    }
}
