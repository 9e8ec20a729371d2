/*
 * Pairs a record Id with the TipoAtendWeb value, kept as text.
 */
namespace Dominio.ModuloGeral
{
    public class AtualizaTipoAtendWebDTO
    {
        public string TipoAtendWeb { get; set; }
        public int Id { get; set; }
    }
}
