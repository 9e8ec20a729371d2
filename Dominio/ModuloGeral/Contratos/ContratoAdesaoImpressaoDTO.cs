/*
 * Carries CodigoSequencial plus four of the fields of ContratoAdesaoImpressao, leaving out
 * CodigoUc, CodigoConsumidor and the print fields.
 */
using System;

namespace Dominio.ModuloGeral.Contratos
{
    public class ContratoAdesaoImpressaoDTO
    {
        public int CodigoSequencial { get; set; }
        public int CodigoProcesso { get; set; }
        public int OrigemContrato { get; set; }
        public string ContratoImpresso { get; set; }
        public DateTime DataHora { get; set; }
    }
}
