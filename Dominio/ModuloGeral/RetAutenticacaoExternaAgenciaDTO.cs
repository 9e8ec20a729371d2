/*
 * A client id and client secret pair held as plain strings.
 */
namespace Dominio.ModuloGeral
{
    public class RetAutenticacaoExternaAgenciaDTO
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
