/*
 * Carries only an Id, with no other field.
 */
namespace Dominio.ModuloGeral.Contratos
{
    public class ConfirmarImpressaoContratoAneelDTO
    {
        public int Id { get; set; }
    }
}
