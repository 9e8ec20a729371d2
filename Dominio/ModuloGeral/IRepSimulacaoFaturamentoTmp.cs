/*
 * A repository that queries and inserts SimulacaoFaturamentoTmp records; the caller saves.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public interface IRepSimulacaoFaturamentoTmp : IRepCad<SimulacaoFaturamentoTmp>
    {
    }
}
