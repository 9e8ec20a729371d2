/*
 * No members of its own; inherits everything from IRepCon<NotificacoesPush>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.Notificacoes
{
    public interface IRepNotificacoes : IRepCon<NotificacoesPush>
    {
    }
}
