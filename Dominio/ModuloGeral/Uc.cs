/*
 * A long-keyed entity that links to its Consumidor through CodigoConsumidor.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class Uc : EntidadeLong
    {
        public int CodigoConsumidor { get; set; }
        public Consumidor Consumidor { get; set; }
    }
}
