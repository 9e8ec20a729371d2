/*
 * Entity whose only own property is the long CodigoUc.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.AppConsumidor.SolicitacoesManobrasUc
{
    public class SolicitacoesManUc : Entidade
    {
        public long CodigoUc { get; set; }
    }
}
