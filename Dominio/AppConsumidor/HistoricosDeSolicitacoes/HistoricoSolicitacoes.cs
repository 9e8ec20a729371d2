/*
 * Entity for one request, holding its codes, names, description and DataSol;
 * HistoricoSolicitacoesDTO repeats these fields.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.AppConsumidor.HistoricosDeSolicitacoes
{
    public class HistoricoSolicitacoes : Entidade
    {
        public int CodigoSolicitacao { get; set; }
        /// <summary>
        /// Nullable here but an int in the DTO; casting a null value straight across throws
        /// InvalidOperationException.
        /// </summary>
        public int? CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public string Requerente { get; set; }
        public string NomeServico { get; set; }
        public string Descricao { get; set; }
        public DateTime DataSol { get; set; }
        public string NomeSituacao { get; set; }
    }
}
