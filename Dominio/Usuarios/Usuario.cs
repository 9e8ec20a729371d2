/*
 * A Guid-keyed user account: name, e-mail, registration, birth date, password, e-mail and reset
 * tokens, verification and consent flags, active state and signup date.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.Usuarios
{
    public class Usuario : EntidadeGuid
    {
        public string Nome { get; set; }
        public string Email { get; set; }
        public int TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Senha { get; set; }
        public string TokenVerificacaoEmail { get; set; }
        public string TokenRedefinicaoSenha { get; set; }
        /// <summary>
        /// EmailVerificado and AceitePoliticaPrivacidade are strings, not EnumSimNao like Ativo.
        /// </summary>
        public string EmailVerificado { get; set; }
        public string AceitePoliticaPrivacidade { get; set; }
        /// <summary>
        /// When SqlQuery reads a numeric column into this property, it converts through
        /// Enum.ToObject, so 1 gives Sim and 0 gives Nao.
        /// </summary>
        public EnumSimNao Ativo { get; set; }
        public DateTime DataCadastro { get; set; }
    }
}
