/*
 * Update payload that, unlike its sibling AtualizarAtendimento DTOs, makes most codes nullable and
 * adds FoneRequerente, the origin and process codes, and a date window.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class AtualizarAtendimentoCrmSolicitacoesDTO
    {
        /// <summary>
        /// Nullable: test HasValue or supply a default before using it as a long.
        /// </summary>
        public long? CodigoUc { get; set; }
        public int Classificacao { get; set; }
        public int SubClassificacao { get; set; }
        public int Detalhe { get; set; }
        public string GerarServico { get; set; }
        public int? CodigoServico { get; set; }
        public string Descricao { get; set; }
        public string Procedente { get; set; }
        public int? CodigoSolicitacaoOrigem { get; set; }
        public int Origem { get; set; }
        public int? CodigoSolicitacao { get; set; }
        public int? CodigoProcesso { get; set; }
        public int? CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public string FoneRequerente { get; set; }
        public string ServicoSemUc { get; set; }
        /// <summary>
        /// Non-nullable although most codes here are nullable, so unset dates read as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int? CodigoTipologia { get; set; }
        public int CodigoAtendimento { get; set; }
    }
}
