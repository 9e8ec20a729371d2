/*
 * An int-keyed entity with no fields besides the inherited Id.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class Processo : Entidade
    {
    }
}
