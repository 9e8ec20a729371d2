/*
 * An int-keyed equipment line: decimal watts and an int count, tied to CodigoSequenciaSolFornec
 * like SolfornecEmailAdd.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class SolfornecEquipamentos : Entidade
    {
        public int CodigoSequenciaSolFornec { get; set; }
        public decimal Watts { get; set; }
        public int Qtde { get; set; }
    }
}
