/*
 * Pairs a long CodigoUc with an int Icone and an Apelido.
 */
namespace Dominio.ModuloGeral
{
    public class AvUcDTO
    {
        public long CodigoUc { get; set; }
        public int Icone { get; set; }
        public string Apelido { get; set; }
    }
}
