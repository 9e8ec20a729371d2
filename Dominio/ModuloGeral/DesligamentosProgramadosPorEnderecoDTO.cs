/*
 * Holds a required municipality code and two optional codes, street and neighbourhood, each null
 * when absent.
 */
namespace Dominio.ModuloGeral
{
    public class DesligamentosProgramadosPorEnderecoDTO
    {
        public int CodigoMunicipio { get; set; }
        public int? CodigoRua { get; set; }
        public int? CodigoBairro { get; set; }
    }
}
