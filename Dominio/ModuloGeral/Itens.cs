/*
 * An int-keyed entity that holds only a name besides the inherited Id.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class Itens : Entidade
    {
        public string Nome { get; set; }
    }
}
