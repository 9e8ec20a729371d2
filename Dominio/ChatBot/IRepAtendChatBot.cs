/*
 * Declares nothing itself; all members come from IRepCad<AtendChatBot>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ChatBot
{
    public interface IRepAtendChatBot : IRepCad<AtendChatBot>
    {
    }
}
