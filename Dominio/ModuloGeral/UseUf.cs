/*
 * An int-keyed state with its abbreviation, referenced by UseCidades.CodigoUf.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class UseUf : Entidade
    {
        public string Sigla { get; set; }
    }
}
