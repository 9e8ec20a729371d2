/*
 * Row with an Id, a DataInicio to DataFinal range, CodigoUc, Observacao, Cep and Endereco; nothing
 * here checks that DataInicio comes before DataFinal.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class DadosDesligamentosProgramadosDTO
    {
        public int Id { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public long CodigoUc { get; set; }
        public string Observacao { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
    }
}
