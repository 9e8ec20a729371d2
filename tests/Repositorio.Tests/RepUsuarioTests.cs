/*
 * Tests for the user repository, run against a fresh BancoTeste database in each test. Each test
 * builds users with the Usuario factory and stores them through Grava, which inserts every user
 * with RepUsuario and then saves once. The tests read back through Lidos without tracking, so
 * assertions see the stored values rather than the in-memory instances the repository changed. The
 * tests cover id generation on insert, the filter on reset-token lookup, token generation per
 * token type, and whether the update methods persist.
 */
using System;
using System.Linq;
using Dominio.Usuarios;
using Microsoft.EntityFrameworkCore;
using Repositorio.Usuarios;
using Xunit;

namespace Repositorio.Tests
{
    public class RepUsuarioTests
    {
        [Fact]
        public void Inserir_GravaUsuariosComGuidNovoQuandoVazio()
        {
            using var banco = new BancoTeste();
            // A caller-supplied id must survive the insert unchanged.
            var dado = Guid.NewGuid();
            // Grava returns the array it was given, so [0] is the very instance whose empty Id the
            // insert replaced.
            var semId = Grava(banco, Usuario("a@x.com"))[0];
            Grava(banco, Usuario("b@x.com", id: dado));

            Assert.NotEqual(Guid.Empty, semId.Id);
            Assert.Equal(new[] { (semId.Id, "a@x.com"), (dado, "b@x.com") },
                Lidos(banco).OrderBy(x => x.Email).AsEnumerable().Select(x => (x.Id, x.Email)));
        }

        [Fact]
        public void RecuperarTokenRedefinirSenha_SoParaUsuarioAtivoComEmailVerificado()
        {
            using var banco = new BancoTeste();
            Grava(banco, Usuario("ok@x.com", token: "t1"), Usuario("nv@x.com", verificado: "N", token: "t2"),
                Usuario("in@x.com", EnumSimNao.Nao, token: "t3"), Usuario("st@x.com"));
            var rep = new RepUsuario(banco.Contexto);

            Assert.Equal("t1", rep.RecuperarTokenRedefinirSenha("ok@x.com"));
            // Every excluded case, including the qualifying user with a null token and the address
            // never stored, must yield an empty string rather than null.
            Assert.All(new[] { "nv@x.com", "in@x.com", "st@x.com", "xx@x.com" },
                e => Assert.Equal(string.Empty, rep.RecuperarTokenRedefinirSenha(e)));
        }

        [Fact]
        public void GerarTokenEmail_GravaNaColunaDoTipoComTokenNovoACadaChamada()
        {
            using var banco = new BancoTeste();
            var usuario = Grava(banco, Usuario("a@x.com"))[0];
            var rep = new RepUsuario(banco.Contexto);

            var senha1 = rep.GerarTokenEmail(usuario, EnumValidacaoToken.RESETSENHA);
            var email = rep.GerarTokenEmail(usuario, EnumValidacaoToken.VERIFICACAOEMAIL);
            // The second reset call overwrites the first, so the stored reset column must hold
            // senha2 while the email column keeps its own token.
            var senha2 = rep.GerarTokenEmail(usuario, EnumValidacaoToken.RESETSENHA);

            var lido = Lidos(banco).Single();
            Assert.Equal((senha2, email), (lido.TokenRedefinicaoSenha, lido.TokenVerificacaoEmail));
            // Three distinct values prove each call creates a new token, even for the same type.
            Assert.Equal(3, new[] { senha1, email, senha2 }.Distinct().Count());
        }

        [Fact]
        public void AlteracoesDoUsuario_SaoGravadas()
        {
            using var banco = new BancoTeste();
            // The first user starts inactive, unverified and with reset token t1, so each change
            // asserted below is visible.
            var usuarios = Grava(banco, Usuario("a@x.com", EnumSimNao.Nao, "N", "t1"), Usuario("b@x.com"));
            // Set on the tracked instance so the assertion can show RemoveVerificacaoEmail clears
            // it.
            usuarios[1].TokenVerificacaoEmail = "v2";
            var rep = new RepUsuario(banco.Contexto);

            rep.AtivarVerificacaoEmail(usuarios[0]);
            rep.RedefinirSenha(usuarios[0], "nova");
            rep.AtualizarAceitePoliticaPrivacidade(usuarios[0], "S");
            rep.AlterarEmail(usuarios[0], "c@x.com");
            rep.RemoveVerificacaoEmail(usuarios[1]);

            var lidos = Lidos(banco).OrderBy(x => x.Email).ToList();
            Assert.Equal(("c@x.com", "S", EnumSimNao.Sim, "nova", null, "S"),
                (lidos[1].Email, lidos[1].EmailVerificado, lidos[1].Ativo, lidos[1].Senha, lidos[1].TokenRedefinicaoSenha, lidos[1].AceitePoliticaPrivacidade));
            Assert.Equal(("b@x.com", EnumSimNao.Nao, null), (lidos[0].Email, lidos[0].Ativo, lidos[0].TokenVerificacaoEmail));
        }

        /// <summary>
        /// All inserts are saved in one SaveChanges call, so the ids come from the repository at
        /// insert time, before saving.
        /// </summary>
        private static Usuario[] Grava(BancoTeste banco, params Usuario[] usuarios)
        {
            var rep = new RepUsuario(banco.Contexto);
            foreach (var u in usuarios)
            {
                rep.Inserir(u);
            }
            banco.Contexto.SaveChanges();
            return usuarios;
        }

        private static IQueryable<Usuario> Lidos(BancoTeste banco) =>
            new RepUsuario(banco.Contexto).Recuperar().AsNoTracking();

        /// <summary>
        /// The default id is Guid.Empty, which triggers the new-guid path; the other required
        /// fields are filled so the row can be saved.
        /// </summary>
        private static Usuario Usuario(string email, EnumSimNao ativo = EnumSimNao.Sim, string verificado = "S", string token = null, Guid id = default) =>
            new Usuario
            {
                Id = id, Nome = "Ana", Email = email, Inscricao = "12345678901", Senha = "s", EmailVerificado = verificado,
                AceitePoliticaPrivacidade = "N", Ativo = ativo, TokenRedefinicaoSenha = token,
                DataNascimento = new DateTime(1990, 1, 1), DataCadastro = new DateTime(2024, 1, 1)
            };
    }
}
