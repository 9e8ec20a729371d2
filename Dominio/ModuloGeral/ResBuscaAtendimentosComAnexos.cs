/*
 * Carries a single attendance code as an int.
 */
namespace Dominio.ModuloGeral
{
    public class ResBuscaAtendimentosComAnexos
    {
        public int CodigoAtendimento { get; set; }
    }
}
