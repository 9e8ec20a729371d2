/*
 * Entity tying CodigoUc and an AnoMes month to CodigoAtendimento, DataHora, an integer Status,
 * Fone and UsuarioAnalise.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.Atendimentos
{
    public class Crm2Via : Entidade
    {
        /// <summary>
        /// This and CodigoAtendWeb are nullable, so either, both or neither may be set.
        /// </summary>
        public int? CodigoLogin { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public long CodigoUc { get; set; }
        public DateTime AnoMes { get; set; }
        public int CodigoAtendimento { get; set; }
        public DateTime DataHora { get; set; }
        public int Status { get; set; }
        public string Fone { get; set; }
        public string UsuarioAnalise { get; set; }
    }
}
