/*
 * Declares nothing; all members come from IRepCon<Solicitacoes>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.Solicitacoes
{
    public interface IRepSolicitacoes : IRepCon<Solicitacoes>
    {
    }
}
