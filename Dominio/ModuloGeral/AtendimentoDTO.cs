/*
 * Holds an Id with a DataInicial and DataFinal date range.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class AtendimentoDTO
    {
        public int Id { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}
