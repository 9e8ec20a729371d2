/*
 * A query filter: an optional UC code, registration and status text, and an optional page number
 * and page size.
 */
namespace Dominio.ModuloGeral
{
    public class RecuperarServicosSolicitadosDTO
    {
        public long? CodigoUc { get; set; }
        public string Inscricao { get; set; }
        public string Status { get; set; }
        public int? Pagina { get; set; }
        public int? LimitePagina { get; set; }
    }
}
