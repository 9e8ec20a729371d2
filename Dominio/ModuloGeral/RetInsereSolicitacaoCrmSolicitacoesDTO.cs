/*
 * Pairs an int request code with an int process code.
 */
namespace Dominio.ModuloGeral
{
    public class RetInsereSolicitacaoCrmSolicitacoesDTO
    {
        public int CodigoSolicitacao { get; set; }
        public int CodigoProcesso { get; set; }
    }
}
