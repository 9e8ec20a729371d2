/*
 * No members of its own; everything is inherited from IRepCad<CalendarioLeituraMensal>.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.CalendarioLeiturasMensais
{
    public interface IRepCalendarioLeituraMensal : IRepCad<CalendarioLeituraMensal>
    {
    }
}
