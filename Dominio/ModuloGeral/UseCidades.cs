/*
 * An int-keyed city with a name and its UseUf, linked through CodigoUf.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class UseCidades : Entidade
    {
        public string Nome { get; set; }
        public int CodigoUf { get; set; }
        public UseUf UseUf { get; set; }
    }
}
