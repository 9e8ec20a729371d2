/*
 * Entity for one CrmLogsImpressao row: optional login and web codes, CodigoUc, DataHora, and
 * integer Codigo, Tipo and Origem.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.Atendimentos
{
    public class CrmLogsImpressao : Entidade
    {
        public int? CodigoLogin { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public long CodigoUc { get; set; }
        public DateTime DataHora { get; set; }
        public int Codigo { get; set; }
        public int Tipo { get; set; }
        public int Origem { get; set; }
        /// <summary>
        /// Nullable here, unlike the int CodigoAtendimento in Crm2Via.
        /// </summary>
        public int? CodigoAtendimento { get; set; }
    }
}
