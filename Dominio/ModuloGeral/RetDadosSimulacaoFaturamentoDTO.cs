/*
 * A consumer code, an optional competence date and three string flags; SimulacaoFaturamentoTmp has
 * all five names, but its Competencia is not nullable.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class RetDadosSimulacaoFaturamentoDTO
    {
        public int CodigoConsumidor { get; set; }
        public DateTime? Competencia { get; set; }
        public string TipoMedQh { get; set; }
        public string CobrarQh { get; set; }
        public string Tributado { get; set; }
    }
}
