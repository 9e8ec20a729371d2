/*
 * Adds no members; all repository operations come from IRepCon over BandeiraTarifariaMensal.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.BandeirasTarifariasMensais
{
    public interface IRepBandeiraTarifariaMensal : IRepCon<BandeiraTarifariaMensal>
    {
    }
}
