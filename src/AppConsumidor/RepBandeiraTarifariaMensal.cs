/*
 * Repository for BandeiraTarifariaMensal records on the RepCon base. It adds no queries of its own
 * and only keeps the shared Contexto in a field.
 */
using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.AppConsumidor
{
    public class RepBandeiraTarifariaMensal : RepCon<BandeiraTarifariaMensal>, IRepBandeiraTarifariaMensal
    {
        private readonly Contexto _contexto;

        public RepBandeiraTarifariaMensal(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }
    }
}
