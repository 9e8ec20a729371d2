/*
 * Carries a single attendance code as an int.
 */
namespace Dominio.ModuloGeral
{
    public class RecuperarAtendimentosServicosSolicitadosDTO
    {
        public int CodigoAtendimento { get; set; }
    }
}
