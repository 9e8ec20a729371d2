/*
 * Entity sharing the core fields of Crm2Via, adding Observacao, CodigoTipoAnormalidade,
 * DescricaoHorario and FormaComunicacaoCons, and dropping AnoMes.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.Atendimentos.NiveisDeTensao
{
    public class CrmNivelDeTensao : Entidade
    {
        /// <summary>
        /// Unlike in Crm2Via, this and CodigoAtendimentoWeb are plain ints, so an unset value reads
        /// as 0.
        /// </summary>
        public int CodigoLogin { get; set; }
        public int CodigoAtendimentoWeb { get; set; }
        public long CodigoUc { get; set; }
        public string Observacao { get; set; }
        public int CodigoAtendimento { get; set; }
        public DateTime DataHora { get; set; }
        public int Status { get; set; }
        public string Fone { get; set; }
        public string UsuarioAnalise { get; set; }
        public int CodigoTipoAnormalidade { get; set; }
        public string DescricaoHorario { get; set; }
        public string FormaComunicacaoCons { get; set; }
    }
}
