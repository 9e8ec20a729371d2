/*
 * Reads integration settings and a report token with raw SQL that SqlQuery maps onto DTOs, using
 * nameof aliases so the columns match the property names. Both configuration reads take the first
 * row and throw when none comes back. The token read returns null instead of throwing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepUseSistemas : RepCon<UseSistemas>, IRepUseSistemas
    {
        private readonly Contexto _contexto;

        public RepUseSistemas(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Throws when the configuration table has no row.
        /// </summary>
        public string RecuperarHashItegracaoDocs()
        {
            // There is no order by, so when the table holds several rows, which one FirstOrDefault
            // picks depends on the database.
            var sqlHash = $@"select hash as {nameof(UseConfiguracaoServicoDocsDTO.Hash)}
                                        from use_configuracaoservicodocs";

            var configuracao = _contexto.SqlQuery<UseConfiguracaoServicoDocsDTO>(sqlHash).FirstOrDefault();
            if (configuracao == null)
            {
                throw new Exception("Erro ao ler Hash de configuração do Integração DOCS.");
            }

            return configuracao.Hash;
        }

        /// <summary>
        /// Returns the first row of the view and throws when the view is empty.
        /// </summary>
        public RetAutenticacaoExternaAgenciaDTO RecuperarAutenticacaoExternaAgencia()
        {
            var sqlAutenticacaoExternaAgencia = $@"select clientid as {nameof(RetAutenticacaoExternaAgenciaDTO.ClientId)},
                                                          clientsecret as {nameof(RetAutenticacaoExternaAgenciaDTO.ClientSecret)}
                                                     from v_autenticacaoexterna_agencia";

            var autenticacaoExternaAgencia = _contexto.SqlQuery<RetAutenticacaoExternaAgenciaDTO>(sqlAutenticacaoExternaAgencia).FirstOrDefault();
            if (autenticacaoExternaAgencia == null)
            {
                throw new Exception("Erro ao ler autenticação externa do agência.");
            }

            return autenticacaoExternaAgencia;
        }

        public RetTokenExterno RecuperarTokenExterno()
        {
            // Rows are sorted newest DATAHORA first, so FirstOrDefault picks the latest token.
            // LIKE without wildcards acts as an equality test on the user name.
            var sqlTokenExterno = $@"SELECT TOKEN as {nameof(RetTokenExterno.TokenExterno)}
                                        FROM USE_USUARIOS_TOKEN_RELATORIO,
                                             USE_USUARIOS
                                       WHERE USE_USUARIOS_TOKEN_RELATORIO.IDUSUARIO = USE_USUARIOS.IDUSUARIO
                                         AND USE_USUARIOS.USUARIO LIKE 'ADMUSEALL'
                                       ORDER BY DATAHORA DESC";

            return _contexto.SqlQuery<RetTokenExterno>(sqlTokenExterno).FirstOrDefault();
        }
    }
}
