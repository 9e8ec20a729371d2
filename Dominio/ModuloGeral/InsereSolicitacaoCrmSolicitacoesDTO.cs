/*
 * Input for inserting a request: the service code and name, the requester's phones and e-mail,
 * address text, a description, and region, neighbourhood and UC codes.
 */
namespace Dominio.ModuloGeral
{
    public class InsereSolicitacaoCrmSolicitacoesDTO
    {
        public int CodigoServico { get; set; }
        public string NomeServico { get; set; }
        public string Requerente { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
        public string Email { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        /// <summary>
        /// A long, matching the key type of Uc.
        /// </summary>
        public long CodigoUc { get; set; }
    }
}
