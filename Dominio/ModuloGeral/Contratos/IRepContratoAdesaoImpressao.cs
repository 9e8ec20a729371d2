/*
 * Declares nothing itself; every member comes from IRepCad<ContratoAdesaoImpressao>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral.Contratos
{
    public interface IRepContratoAdesaoImpressao : IRepCad<ContratoAdesaoImpressao>
    {
    }
}
