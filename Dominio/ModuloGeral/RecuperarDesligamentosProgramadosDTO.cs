/*
 * An optional UC code, long like Uc's key.
 */
namespace Dominio.ModuloGeral
{
    public class RecuperarDesligamentosProgramadosDTO
    {
        public long? CodigoUc { get; set; }
    }
}
