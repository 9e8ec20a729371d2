/*
 * An int-keyed record holding one API URL string.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class UseSistemas : Entidade
    {
        public string UrlApi { get; set; }
    }
}
