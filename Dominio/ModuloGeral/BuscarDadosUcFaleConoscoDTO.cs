/*
 * Holds NomeRequerente, EmailRequerente and FoneCelular, all three as strings.
 */
namespace Dominio.ModuloGeral
{
    public class BuscarDadosUcFaleConoscoDTO
    {
        public string NomeRequerente { get; set; }
        public string EmailRequerente { get; set; }
        public string FoneCelular { get; set; }
    }
}
