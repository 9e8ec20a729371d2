/*
 * Entity linking a Guid CodigoUsuario to a long CodigoUcAdd, with Status as text, InscricaoUsuario
 * and InscricaoUcAdd, requester contact fields, Observacao, CodigoAtendimento, DataHora and
 * UsuarioAnalise.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class CrmUcAdd : Entidade
    {
        public Guid CodigoUsuario { get; set; }
        public long CodigoUcAdd { get; set; }
        public string Status { get; set; }
        public string InscricaoUsuario { get; set; }
        public string InscricaoUcAdd { get; set; }
        public string Observacao { get; set; }
        public int CodigoAtendimento { get; set; }
        public DateTime DataHora { get; set; }
        public string UsuarioAnalise { get; set; }
        public string NomeRequerente { get; set; }
        public string FoneCelular { get; set; }
    }
}
