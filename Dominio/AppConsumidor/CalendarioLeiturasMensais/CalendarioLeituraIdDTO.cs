/*
 * Carries just one calendar code, CodigoCalendario, as an id-only payload.
 */
namespace Dominio.AppConsumidor.CalendarioLeiturasMensais
{
    public class CalendarioLeituraIdDTO
    {
        public int CodigoCalendario { get; set; }
    }
}
