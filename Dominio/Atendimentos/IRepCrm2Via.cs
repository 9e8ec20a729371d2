/*
 * Declares nothing itself; all members come from IRepCad<Crm2Via>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.Atendimentos
{
    public interface IRepCrm2Via : IRepCad<Crm2Via>
    {
    }
}
