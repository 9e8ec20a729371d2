/*
 * Pairs an int-coded sending form with a string grouping value.
 */
namespace Dominio.ModuloGeral
{
    public class FormaEnvioDesligamentoDTO
    {
        public int FormaEnvioDesligamento { get; set; }
        public string AgrupaEnvioDesligamento { get; set; }
    }
}
