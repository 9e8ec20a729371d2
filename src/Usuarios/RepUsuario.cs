/*
 * Updates user accounts for password reset, email verification, privacy-policy consent and email
 * change, and lists UC ids tied to a consumer's earlier records. Each update edits the passed
 * Usuario and calls SaveChanges on the shared context, which writes the change only if that
 * instance is tracked by this context.
 */
using Dominio.Usuarios;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Repositorio.Infra;

namespace Repositorio.Usuarios
{
    public class RepUsuario : RepCadGuid<Usuario>, IRepUsuario
    {
        private readonly Contexto _contexto;
        public RepUsuario(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Only an active user whose EmailVerificado is "S" yields a token; an unknown email, an
        /// inactive or unverified user, or a null token all give an empty string.
        /// </summary>
        public string RecuperarTokenRedefinirSenha(string email)
        {
            var tokenRedefinicaoSenha = Recuperar()
                .Where(x => x.Email == email && x.Ativo == EnumSimNao.Sim && x.EmailVerificado == "S")
                .Select(x => x.TokenRedefinicaoSenha)
                .FirstOrDefault();

            if (string.IsNullOrEmpty(tokenRedefinicaoSenha))
            {
                return string.Empty;
            }

            return tokenRedefinicaoSenha;
        }

        /// <summary>
        /// Clearing the token means later RecuperarTokenRedefinirSenha calls for this user return
        /// empty until a new token is generated.
        /// </summary>
        public void RedefinirSenha(Usuario usuario, string senha)
        {
            usuario.Senha = senha;
            usuario.TokenRedefinicaoSenha = null;

            _contexto.SaveChanges();
        }

        public string GerarTokenEmail(Usuario usuario, EnumValidacaoToken tipoVerificacao)
        {
            var token = TokenService.GerarTokenEmail(usuario.Id, tipoVerificacao);
            // RESETSENHA writes the reset token; every other type writes the email verification
            // token.
            if(tipoVerificacao == EnumValidacaoToken.RESETSENHA) { usuario.TokenRedefinicaoSenha = token; }
            else { usuario.TokenVerificacaoEmail = token; }
            
            _contexto.SaveChanges();

            return token;
        }

        public void AtivarVerificacaoEmail(Usuario usuario)
        {
            usuario.EmailVerificado = "S";
            usuario.Ativo = EnumSimNao.Sim;
            _contexto.SaveChanges();
        }

        /// <summary>
        /// Marking the user inactive also stops RecuperarTokenRedefinirSenha from returning a token
        /// for them.
        /// </summary>
        public void RemoveVerificacaoEmail(Usuario usuario)
        {
            usuario.TokenVerificacaoEmail = null;
            usuario.Ativo = EnumSimNao.Nao;
            _contexto.SaveChanges();
        }

        public void AtualizarAceitePoliticaPrivacidade(Usuario usuario, string aceitePoliticaPrivacidade)
        {
            usuario.AceitePoliticaPrivacidade = aceitePoliticaPrivacidade;
            _contexto.SaveChanges();
        }
        
        public List<UcsAdicionaisUsuarioDTO> RecuperarUCsAntigaConsumidor(string inscricao)
        {
            // Doubles single quotes so the value stays inside the quoted SQL literal, for example
            // a'b becomes a''b; a null inscricao stays null and interpolates as nothing.
            var inscricaoSegura = inscricao?.Replace("'", "''");

            // Collects distinct UCs for which the consumer with this inscricao has invoices or
            // attendances recorded while the UC belonged to another consumer. Invoices count only
            // if they are non-rectified and carry a fiscal number; attendances count only if
            // procedente is not 'C'. UCs currently held by a consumer with the same inscricao are
            // excluded.
            var queryUcsAdicionais = $@"SELECT distinct(iduc) as CodigoUc
                                        FROM (SELECT fatura.iduc, 
                                                     consumidor.inscricao
										    FROM fatura
										    JOIN uc ON fatura.iduc = uc.iduc
										    JOIN consumidor ON consumidor.idconsumidor = fatura.idconsumidor
										   WHERE fatura.idconsumidor <> uc.idconsumidor
										     AND fatura.numero_fiscal > 0
										     AND fatura.retificado = 'N'
										   UNION ALL
										  SELECT atendimento.iduc, consumidor.inscricao
										    FROM atendimento
										    JOIN uc ON atendimento.iduc = uc.iduc
										    JOIN consumidor ON consumidor.idconsumidor = atendimento.idconsumidor
										   WHERE atendimento.idconsumidor <> uc.idconsumidor
										     AND atendimento.procedente <> 'C') st
										   WHERE NOT EXISTS (SELECT 1 
                                                           FROM uc
														   JOIN consumidor ON consumidor.idconsumidor = uc.idconsumidor
														  WHERE uc.iduc = st.iduc
														    AND consumidor.inscricao = st.inscricao)
														 AND st.inscricao = '{inscricaoSegura}'";

            return RepositorioUtils.SqlAlternativeQuery<UcsAdicionaisUsuarioDTO>(_contexto, queryUcsAdicionais).ToList();
        }

        public void AlterarEmail(Usuario usuario, string email)
        {
            usuario.Email = email;
            _contexto.SaveChanges();
        }
    }
}
