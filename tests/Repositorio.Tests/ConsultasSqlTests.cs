/*
 * Tests repositories whose queries reach tables outside the EF model, each against its own
 * BancoTeste so that rows never carry from one test to another. Rows go in as mapped entities
 * through the context, or by parameterized raw SQL for tables that only esquema.sql creates. Each
 * test then calls one repository method and checks which rows it keeps and which values it fills
 * in. The seed data puts rows that must be left out beside the expected ones, so the asserted
 * lists show which conditions each query applies.
 */
using System;
using System.Linq;
using Dominio.ModuloGeral;
using Dominio.ModuloGeral.Contratos;
using Microsoft.EntityFrameworkCore;
using Repositorio.AppConsumidor;
using Repositorio.ModuloGeral;
using Repositorio.ModuloGeral.Contratos;
using Repositorio.Usuarios;
using Xunit;

namespace Repositorio.Tests
{
    public class ConsultasSqlTests
    {
        /// <summary>
        /// ExecuteSqlRaw turns the {0}, {1} placeholders into database parameters filled from
        /// valores in order; a placeholder may appear more than once, as {3} does in the fechamento
        /// insert.
        /// </summary>
        private static void Sql(BancoTeste banco, string sql, params object[] valores) =>
            banco.Contexto.Database.ExecuteSqlRaw(sql, valores);

        /// <summary>
        /// Seeds consumers and units with one SaveChanges. Each distinct consumer code is added
        /// only once, because EF throws when it starts tracking a second instance with the same
        /// key. Every consumer gets inscription type 1 and inscription 111, which the last test
        /// relies on.
        /// </summary>
        private static void ConsumidoresEUcs(BancoTeste banco, params (long Uc, int Consumidor)[] ucs)
        {
            foreach (var consumidor in ucs.Select(u => u.Consumidor).Distinct())
            {
                banco.Contexto.Add(new Consumidor { Id = consumidor, TipoInscricao = 1, Inscricao = "111" });
            }
            foreach (var (uc, consumidor) in ucs)
            {
                banco.Contexto.Add(new Uc { Id = uc, CodigoConsumidor = consumidor });
            }
            banco.Contexto.SaveChanges();
        }

        [Fact]
        public void BuscaInformacoesEmpresa_DevolveEmpresa1ComCidadeEChaves()
        {
            using var banco = new BancoTeste();
            var param = new ParamCrm { Id = 1 };
            // Fills every string property of ParamCrm with N so that no string column is null when
            // the row is saved; the next two lines then set the values the test looks for.
            foreach (var p in typeof(ParamCrm).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                p.SetValue(param, "N");
            }
            param.UsaSolfornecAv = "S";
            param.CorPrimeiraAv = "#1A5FB4";
            banco.Contexto.Add(param);
            banco.Contexto.SaveChanges();
            Sql(banco, "update param_crm set usa_troca_titularidade = {0}, usa_falta_energia_av_login = {1}", "S", "N");
            Sql(banco, "insert into param_com_outros (usa_digito_uc) values ({0})", "S");
            Sql(banco, "insert into cidades (idcidade, nome, uf) values ({0}, {1}, {2}), ({3}, {4}, {5})",
                7, "Campo Grande", "MS", 8, "Dourados", "MS");
            // Company 2 goes in first and points to city 8. The expected name, inscription, number
            // and Campo Grande/MS show that company 1 is read and joined to its own city 7.
            Sql(banco, "insert into empresas (idempresa, idcidade, nome, inscricao, numero_end) values ({0}, {1}, {2}, {3}, {4}), ({5}, {6}, {7}, {8}, {9})",
                2, 8, "Outra", "999", "1", 1, 7, "Energia SA", "123", "45");

            var info = new RepParamCrm(banco.Contexto).BuscaInformacoesEmpresa();

            Assert.Equal(("Energia SA", "123", "45", "Campo Grande", "MS"),
                (info.Nome, info.Inscricao, info.NumeroEnd, info.CidadeNome, info.Uf));
            // UsaSolfornec is expected as S from UsaSolfornecAv and UsaOutros as N from the
            // blanket fill. UsaDigitoUc comes from param_com_outros, and the last two values come
            // from the SQL update.
            Assert.Equal(("S", "N", "#1A5FB4", "S", "S", "N"),
                (info.UsaSolfornec, info.UsaOutros, info.CorPrimeiraAv, info.UsaDigitoUc, info.UsaTrocaTitularidade, info.UsaFaltaEnergiaAvLogin));
        }

        [Fact]
        public void RepUseSistemas_DevolveHashAutenticacaoETokenMaisRecenteDoAdmuseall()
        {
            using var banco = new BancoTeste();
            Sql(banco, "insert into use_configuracaoservicodocs (hash) values ({0})", "h-123");
            banco.Contexto.Add(new AutenticacaoExternaAgencia { Id = 1, ClientId = "cli", ClientSecret = "seg" });
            banco.Contexto.SaveChanges();
            Sql(banco, "insert into use_usuarios (idusuario, usuario) values ({0}, {1}), ({2}, {3})", 1, "ADMUSEALL", 2, "OUTRO");
            // User 1 has tokens from January and March and user 2 has one from May. The expected
            // novo is the newest token of ADMUSEALL, so the newer token of another user must be
            // ignored.
            Sql(banco, "insert into use_usuarios_token_relatorio (idusuario, token, datahora) values ({0}, {1}, {2}), ({3}, {4}, {5}), ({6}, {7}, {8})",
                1, "antigo", new DateTime(2024, 1, 1), 1, "novo", new DateTime(2024, 3, 1), 2, "alheio", new DateTime(2024, 5, 1));
            var rep = new RepUseSistemas(banco.Contexto);

            var autenticacao = rep.RecuperarAutenticacaoExternaAgencia();

            Assert.Equal("h-123", rep.RecuperarHashItegracaoDocs());
            Assert.Equal(("cli", "seg"), (autenticacao.ClientId, autenticacao.ClientSecret));
            Assert.Equal("novo", rep.RecuperarTokenExterno().TokenExterno);
        }

        [Fact]
        public void RepUseSistemas_SemConfiguracao_LancaMensagemETokenNulo()
        {
            using var banco = new BancoTeste();
            var rep = new RepUseSistemas(banco.Contexto);

            // Assert.Throws matches the exact type, so on an empty database a plain Exception, not
            // a subclass, is expected to carry these messages.
            Assert.Equal("Erro ao ler Hash de configuração do Integração DOCS.",
                Assert.Throws<Exception>(() => rep.RecuperarHashItegracaoDocs()).Message);
            Assert.Equal("Erro ao ler autenticação externa do agência.",
                Assert.Throws<Exception>(() => rep.RecuperarAutenticacaoExternaAgencia()).Message);
            // Unlike the hash and the agency credentials, a missing token gives null instead of an
            // exception.
            Assert.Null(rep.RecuperarTokenExterno());
        }

        [Fact]
        public void RecuperaNotificacoes_DevolveNotificacoesDosDispositivosDaUcComOrigem()
        {
            using var banco = new BancoTeste();
            // Devices 1 and 2 belong to UC 100 and device 3 belongs to UC 200; notifications point
            // to a device through idsequencial_cfg_uc.
            Sql(banco, "insert into crm_config_uc_push (idsequencial, iduc, sistema_operacional, token, iddispositivo) values ({0}, {1}, {2}, {3}, {4}), ({5}, {6}, {7}, {8}, {9}), ({10}, {11}, {12}, {13}, {14})",
                1, 100L, "android", "tk1", "d1", 2, 100L, "ios", "tk2", "d2", 3, 200L, "ios", "tk3", "d3");
            // Notifications 1 and 3 use device 1, notification 2 uses device 2 and notification 4
            // uses device 3. Their origin codes are 30, 10, 99 and 20, and their statuses are E or
            // L.
            Sql(banco, "insert into crm_notificacoes (idseqnotificacoes, texto, status, idsequencial_cfg_uc, origem) values ({0}, {1}, {2}, {3}, {4}), ({5}, {6}, {7}, {8}, {9}), ({10}, {11}, {12}, {13}, {14}), ({15}, {16}, {17}, {18}, {19})",
                1, "Sem energia", "E", 1, 30, 2, "Atendido", "L", 2, 10, 3, "Aviso", "E", 1, 99, 4, "Manobra", "E", 3, 20);

            var notificacoes = new RepNotificacao(banco.Contexto).RecuperaNotificacoes(100).OrderBy(n => n.Idseqnotificacoes).ToList();

            Assert.Equal(new[] { 1, 2, 3 }, notificacoes.Select(n => n.Idseqnotificacoes));
            // Origin 30 is expected to map to Aviso de Falta de Energia and 10 to Agência, while
            // 99 is expected to fall back to Genérico; the L-status notification is kept alongside
            // the E ones.
            Assert.Equal(new[] { "Aviso de Falta de Energia", "Agência", "Genérico" }, notificacoes.Select(n => n.Descricao_Origem));
            var segunda = notificacoes[1];
            Assert.Equal(("Atendido", "L", 2, 10, 100L, "ios", "tk2", "d2"),
                (segunda.Texto, segunda.Status, segunda.Idsequencial_Cfg_Uc, segunda.Origem, segunda.Iduc, segunda.Sistema_Operacional, segunda.Token, segunda.Iddispositivo));
            // The only notification of UC 200 has origin 20.
            Assert.Equal("Desligamentos programados", new RepNotificacao(banco.Contexto).RecuperaNotificacoes(200).Single().Descricao_Origem);
        }

        [Fact]
        public void DadosSimulacaoFaturamento_DevolveDadosDaUcEUltimaCompetenciaRouN()
        {
            using var banco = new BancoTeste();
            ConsumidoresEUcs(banco, (100, 5), (101, 6));
            Sql(banco, "update uc set tipo_med_qh = {0}, cobrar_qh = {1}, tributado = {2} where iduc = {3}", "M", "S", "N", 100L);
            Sql(banco, "update uc set tipo_med_qh = {0}, cobrar_qh = {1}, tributado = {2} where iduc = {3}", "X", "N", "S", 101L);
            // Placeholder {3} fills both flag columns. The closing flags are R for January, N for
            // February and S for March.
            Sql(banco, "insert into fechamento_faturamento (ano_mes, bandeira, bandeira_patamar, fechado) values ({0}, {3}, {3}, {4}), ({1}, {3}, {3}, {5}), ({2}, {3}, {3}, {6})",
                new DateTime(2024, 1, 1), new DateTime(2024, 2, 1), new DateTime(2024, 3, 1), 1, "R", "N", "S");
            var rep = new RepSimulacaoFaturamentoTmp(banco.Contexto);

            var dados = rep.DadosSimulacaoFaturamento(100);

            // February is the expected competência: March is later but is flagged S, so the result
            // is the latest month flagged R or N. UC 101's X, N and S values must not appear.
            Assert.Equal((5, new DateTime(2024, 2, 1), "M", "S", "N"),
                (dados.CodigoConsumidor, dados.Competencia.Value, dados.TipoMedQh, dados.CobrarQh, dados.Tributado));
            // An unknown UC gives null rather than an object with empty fields.
            Assert.Null(rep.DadosSimulacaoFaturamento(999));
        }

        [Fact]
        public void RecuperarContratosPendentesDeImpressaoCrm_DevolveContratosNeSDaUcEConsumidorComProcesso()
        {
            using var banco = new BancoTeste();
            banco.Contexto.AddRange(new Processo { Id = 1 }, new Processo { Id = 2 });
            var data = new DateTime(2024, 4, 2, 10, 30, 0);
            // Contract 3 points to process 9, which does not exist. Contract 4 belongs to consumer
            // 6, and contract 5 has the flag X. That leaves 1, still N, and 2, already S, as the
            // expected pair.
            banco.Contexto.AddRange(
                new ContratoAdesaoImpressao { Id = 1, CodigoProcesso = 1, OrigemContrato = 3, ContratoImpresso = "N", DataHora = data, CodigoUc = 100, CodigoConsumidor = 5 },
                new ContratoAdesaoImpressao { Id = 2, CodigoProcesso = 2, OrigemContrato = 1, ContratoImpresso = "S", DataHora = data, CodigoUc = 100, CodigoConsumidor = 5 },
                new ContratoAdesaoImpressao { Id = 3, CodigoProcesso = 9, OrigemContrato = 1, ContratoImpresso = "N", DataHora = data, CodigoUc = 100, CodigoConsumidor = 5 },
                new ContratoAdesaoImpressao { Id = 4, CodigoProcesso = 1, OrigemContrato = 1, ContratoImpresso = "N", DataHora = data, CodigoUc = 100, CodigoConsumidor = 6 },
                new ContratoAdesaoImpressao { Id = 5, CodigoProcesso = 1, OrigemContrato = 1, ContratoImpresso = "X", DataHora = data, CodigoUc = 100, CodigoConsumidor = 5 });
            banco.Contexto.SaveChanges();

            // The repository is built with a RepUc that shares the same context.
            var contratos = new RepContratoAdesaoImpressao(banco.Contexto, new RepUc(banco.Contexto))
                .RecuperarContratosPendentesDeImpressaoCrm(100, 5).OrderBy(c => c.CodigoSequencial).ToList();

            Assert.Equal(new[] { 1, 2 }, contratos.Select(c => c.CodigoSequencial));
            Assert.Equal((1, 3, "N", data), (contratos[0].CodigoProcesso, contratos[0].OrigemContrato, contratos[0].ContratoImpresso, contratos[0].DataHora));
            Assert.Equal("S", contratos[1].ContratoImpresso);
        }

        [Fact]
        public void RecuperarUCsAntigaConsumidor_DevolveUcsComFaturaOuAtendimentoNoNomeAntigo()
        {
            using var banco = new BancoTeste();
            // 103 now belongs to consumer 7, who has the same inscricao 111: not an old unit.
            ConsumidoresEUcs(banco, (100, 6), (101, 6), (102, 6), (103, 7));
            // Consumer 6 now owns units 100 to 102 under inscription 222, so 111 no longer names
            // their current owner.
            Sql(banco, "update consumidor set inscricao = {0} where idconsumidor = {1}", "222", 6);
            // The former owner, consumer 5, takes inscription 111 and is inserted by SQL, outside
            // the tracked entities.
            Sql(banco, "insert into consumidor (idconsumidor, tipo_inscricao, inscricao) values ({0}, {1}, {2})", 5, 1, "111");
            // Unit 100 has two valid invoices of consumer 5. Unit 102 has one invoice with fiscal
            // number 0 and one marked retificado S, and unit 103 has one valid invoice.
            Sql(banco, "insert into fatura (iduc, idconsumidor, numero_fiscal, retificado) values ({0}, {1}, {2}, {3}), ({0}, {1}, {4}, {3}), ({5}, {1}, {6}, {3}), ({5}, {1}, {2}, {7}), ({8}, {1}, {2}, {3})",
                100L, 5, 10, "N", 11, 102L, 0, "S", 103L);
            // Unit 101 has an attendance of consumer 5 with procedente S; the attendance of unit
            // 102 has C.
            Sql(banco, "insert into atendimento (iduc, idconsumidor, procedente) values ({0}, {1}, {2}), ({3}, {1}, {4})",
                101L, 5, "S", 102L, "C");

            var ucs = new RepUsuario(banco.Contexto).RecuperarUCsAntigaConsumidor("111");

            // Units 100 and 101 are expected, and 100 appears only once despite its two invoices.
            // Unit 102 is left out because every invoice and attendance row it has carries one of
            // the excluded values.
            Assert.Equal(new[] { 100L, 101L }, ucs.Select(u => u.CodigoUc).OrderBy(u => u));
        }
    }
}
