/*
 * An int-keyed extra e-mail tied to a CodigoSequenciaSolFornec value.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class SolfornecEmailAdd : Entidade
    {
        public int CodigoSequenciaSolFornec { get; set; }
        public string Email { get; set; }
    }
}
