/*
 * Carries a single hash string.
 */
namespace Dominio.ModuloGeral
{
    public class UseConfiguracaoServicoDocsDTO
    {
        public string Hash { get; set; }
    }
}
