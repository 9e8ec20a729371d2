/*
 * Flat input record whose fields largely match AtualizarAtendimentoCrmSolicitacoesDTO under
 * slightly different names, but none of them is nullable here, so copying from that class needs a
 * default for each null value.
 */
using System;

namespace Dominio.ChatBot
{
    public class InsereAtendimentoChatBotDTO
    {
        public long CodigoUc { get; set; }
        public int CodigoClassificacao { get; set; }
        public int CodigoSubClassificacao { get; set; }
        public int Detalhe { get; set; }
        /// <summary>
        /// A string flag, named GerarServico in that other class.
        /// </summary>
        public string GeraServico { get; set; }
        public int CodigoServico { get; set; }
        public string Descricao { get; set; }
        public string Procedente { get; set; }
        public int CodigoSolicitacaoOrigem { get; set; }
        public int Origem { get; set; }
        public int CodigoSolicitacao { get; set; }
        public int CodigoProcesso { get; set; }
        public int CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public string FoneRequerente { get; set; }
        public string ServicoSemUC { get; set; }
        public int CodigoPostoAtendimento { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}
