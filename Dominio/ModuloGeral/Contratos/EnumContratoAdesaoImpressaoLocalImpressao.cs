namespace Dominio.ModuloGeral.Contratos
{
    /// <summary>
    /// Where an adhesion contract was printed; its number is what LOCAL_IMPRESSAO stores.
    /// </summary>
    public enum EnumContratoAdesaoImpressaoLocalImpressao
    {
        AgenciaG2 = 1
    }
}
