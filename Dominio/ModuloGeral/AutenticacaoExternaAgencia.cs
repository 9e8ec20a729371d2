/*
 * Entity pairing a ClientId with its ClientSecret, both held as strings.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class AutenticacaoExternaAgencia : Entidade
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
