/*
 * One requested-service row: type and service codes and name, opening date, status code and text,
 * expected completion, UC, consumer and attendance codes, requester, address, description and
 * classification codes.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class RetServicosDTO
    {
        public int TipoServicoSolicitado { get; set; }
        public int CodigoServico { get; set; }
        public string NomeServico { get; set; }
        public DateTime DataAbertura { get; set; }
        public string Status { get; set; }
        public string DescricaoStatus { get; set; }
        /// <summary>
        /// Not nullable: when filled by SqlQuery, a null column leaves DateTime.MinValue.
        /// </summary>
        public DateTime PrevisaoConclusao { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public int CodigoAtendimento { get; set; }
        public string Requerente { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
        public int CodigoTipologia { get; set; }
        public int Subclassificacao { get; set; }
        public int TipoServico { get; set; }
    }
}
