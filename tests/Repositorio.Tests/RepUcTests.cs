/*
 * Tests RepUc on a fresh BancoTeste per test: attendances with their children, attachments,
 * invoices, second-copy restrictions, nicknames, contact data and the UC view. Rows go in through
 * the helpers below or by raw SQL. Writes are checked both through the repository and by querying
 * the table directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Repositorio.ModuloGeral;
using Xunit;

namespace Repositorio.Tests
{
    public class RepUcTests
    {
        private static readonly DateTime Dia = new DateTime(2024, 3, 1, 8, 0, 0);

        /// <summary>
        /// Inserts an attendance with only its id, parent id and start and end dates.
        /// </summary>
        private static void Atendimento(BancoTeste banco, int id, int pai, DateTime inicial, DateTime final) =>
            banco.Contexto.Database.ExecuteSqlRaw(
                "insert into atendimento (idatendimento, idatendimento_pai, data_inicial, data_final) values ({0}, {1}, {2}, {3})",
                id, pai, inicial, final);

        /// <summary>
        /// Every invoice belongs to consumer 7 with calculation type 1. Its reference month is mes,
        /// it falls due on day 20 and it was paid on day 18 of that month.
        /// </summary>
        private static void Fatura(BancoTeste banco, int id, long uc, int mes, int motivoBaixa, string retificado, double valor) =>
            banco.Contexto.Database.ExecuteSqlRaw(
                "insert into fatura (idcodfatura, iduc, idconsumidor, ano_mes, vcto, valor_total, pagto, retificado, tipo_calculo, motivo_baixa) " +
                "values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9})", id, uc, 7, new DateTime(2024, mes, 1),
                new DateTime(2024, mes, 20), valor, new DateTime(2024, mes, 18), retificado, 1, motivoBaixa);

        /// <summary>
        /// Attendance of UC 5 and consumer 7 with classification 1, 2, 3, the triple that the
        /// restriction test marks as blocking in atendimento_config_aviso.
        /// </summary>
        private static void AtendimentoAviso(BancoTeste banco, int id, string procedente) =>
            banco.Contexto.Database.ExecuteSqlRaw(
                "insert into atendimento (idatendimento, procedente, classificacao, subclassificacao, detalhe, iduc, idconsumidor) " +
                "values ({0}, {1}, {2}, {3}, {4}, {5}, {6})", id, procedente, 1, 2, 3, 5L, 7);

        /// <summary>
        /// Consumer 7, Ana Souza, owns UCs 5 and 6; SQL sets each UC's own e-mail and cellphone
        /// after the save.
        /// </summary>
        private static void InserirUcs(BancoTeste banco)
        {
            banco.Contexto.Add(new Consumidor { Id = 7, TipoInscricao = 1, Inscricao = "123" });
            banco.Contexto.Add(new Uc { Id = 5, CodigoConsumidor = 7 });
            banco.Contexto.Add(new Uc { Id = 6, CodigoConsumidor = 7 });
            banco.Contexto.SaveChanges();
            var db = banco.Contexto.Database;
            db.ExecuteSqlRaw("update consumidor set nome = {0} where idconsumidor = {1}", "Ana Souza", 7);
            db.ExecuteSqlRaw("update uc set email = {0}, fone_celular = {1} where iduc = {2}", "ana@casa.br", "65995", 5L);
            db.ExecuteSqlRaw("update uc set email = {0}, fone_celular = {1} where iduc = {2}", "ana@loja.br", "65996", 6L);
        }

        [Fact]
        public void AtendimentosDaUc_DataInicialTipoWebEAnexos()
        {
            using var banco = new BancoTeste();
            var db = banco.Contexto.Database;
            // Child 11 of parent 10 starts at Dia and ends two hours later, and the expected start
            // of parent 10 is the child's data_inicial.
            Atendimento(banco, 11, 10, Dia, Dia.AddHours(2));
            Atendimento(banco, 21, 20, Dia.AddDays(1), Dia.AddDays(2));
            Atendimento(banco, 31, 30, Dia, Dia);
            Atendimento(banco, 41, 40, Dia, Dia);
            // Each of these tables ties one attendance to an inscription: 11 and 21 to 123 and 31
            // to 999, while CrmUcAdd ties 41 to 123. So only 11, 21 and 41 are expected to have
            // attachments for 123.
            db.ExecuteSqlRaw("insert into crm_desligamento (idatendimento, inscricao) values ({0}, {1})", 11, "123");
            db.ExecuteSqlRaw("insert into crm_troca_titularidade (idatendimento, inscricao_novo_consu) values ({0}, {1})", 21, "123");
            db.ExecuteSqlRaw("insert into crm_uc_autoleitura (idatendimento, inscricao) values ({0}, {1})", 31, "999");
            banco.Contexto.Add(new CrmUcAdd
            {
                Id = 1, InscricaoUsuario = "123", CodigoAtendimento = 41, Status = "P", InscricaoUcAdd = "456",
                Observacao = " ", UsuarioAnalise = " ", NomeRequerente = "Ana", FoneCelular = "659"
            });
            banco.Contexto.SaveChanges();
            var rep = new RepUc(banco.Contexto);

            rep.AtualizaTipoAtendWeb(new AtualizaTipoAtendWebDTO { Id = 21, TipoAtendWeb = "A" });

            Assert.Equal(Dia, rep.TrazDataInicialAtendimento(10));
            // Only attendance 21 is expected to carry A, and the others stay null, so the update
            // changes one row by id.
            Assert.Equal(new[] { null, "A", null, null },
                db.SqlQueryRaw<string>("select tipo_atend_web as Value from atendimento order by idatendimento").ToList());
            Assert.Equal(new[] { 11, 21, 41 },
                rep.BuscaAtendimentosComAnexos("123").Select(a => a.CodigoAtendimento).OrderBy(c => c));
        }

        [Fact]
        public void AtendimentosDaUc_VariosFilhosSemFilhosETipoVazio()
        {
            using var banco = new BancoTeste();
            // Parent 30 has three children: 31 on Dia, 32 a day later ending at 11:00, and 33 two
            // days later ending on the third day.
            Atendimento(banco, 31, 30, Dia, Dia.AddHours(1));
            Atendimento(banco, 32, 30, Dia.AddDays(1), Dia.AddDays(1).AddHours(3));
            Atendimento(banco, 33, 30, Dia.AddDays(2), Dia.AddDays(3));
            var rep = new RepUc(banco.Contexto);
            var antes = DateTime.Now;

            // With several children, the expected value is child 32's data_final, 2 March at
            // 11:00, unlike the single-child case, which gave data_inicial.
            Assert.Equal(Dia.AddDays(1).AddHours(3), rep.TrazDataInicialAtendimento(30));
            // A parent with no children gives the current time, which the assert bounds by the
            // moments before and after the call.
            Assert.InRange(rep.TrazDataInicialAtendimento(99), antes, DateTime.Now);

            rep.AtualizaTipoAtendWeb(new AtualizaTipoAtendWebDTO { Id = 33, TipoAtendWeb = "A" });
            // Setting A and then an empty string leaves no row with a non-null type, so an empty
            // value must write null rather than an empty string.
            rep.AtualizaTipoAtendWeb(new AtualizaTipoAtendWebDTO { Id = 33, TipoAtendWeb = "" });
            Assert.Equal(0, banco.Contexto.Database
                .SqlQueryRaw<int>("select count(*) as Value from atendimento where tipo_atend_web is not null").Single());
        }

        [Fact]
        public void FaturasDaUc_UltimaPagaERestricao2Via()
        {
            using var banco = new BancoTeste();
            // UC 5 has paid invoices in January and February, a March invoice with motive 0 and an
            // April invoice marked retificado; the May invoice belongs to UC 6.
            Fatura(banco, 1, 5, 1, 1, "N", 100.5);
            Fatura(banco, 2, 5, 2, 1, "N", 120.25);
            Fatura(banco, 3, 5, 3, 0, "N", 90);
            Fatura(banco, 4, 5, 4, 1, "S", 80);
            Fatura(banco, 5, 6, 5, 1, "N", 70);
            // Invoice 2 gets a cut restriction with situation 1 that forbids a second copy, and
            // the check at the end is expected to be true.
            banco.Contexto.Database.ExecuteSqlRaw(
                "insert into fatura_restricao_corte (idcodfatura, situacao, permite_emissao_2via) values ({0}, {1}, {2})", 2, 1, "N");
            var rep = new RepUc(banco.Contexto);

            var ultima = rep.RecuperarUltimaFaturaPagaUc(5, 7);

            // February is expected, because March is later but has motive 0, April is retificado S
            // and May belongs to another UC.
            Assert.Equal(2, ultima.CodigoFatura);
            Assert.Equal(new DateTime(2024, 2, 1), ultima.AnoMes);
            Assert.Equal(new DateTime(2024, 2, 20), ultima.Vencimento);
            Assert.Equal(new DateTime(2024, 2, 18), ultima.DataPagamento);
            Assert.Equal(120.25m, ultima.ValorTotal);
            Assert.True(rep.VerificarRestricao2ViaFatura(5, 7, 2));
        }

        [Fact]
        public void VerificarRestricao2ViaFatura_FalsoSemRestricaoVerdadeiroComAtendimentoBloqueante()
        {
            using var banco = new BancoTeste();
            var db = banco.Contexto.Database;
            // UC 5 has restrictions of types I (allowing) and O (forbidding), consumer 7 has one
            // of type I, and invoice 2 has one with situation 0 that forbids. None of these makes
            // the check true.
            db.ExecuteSqlRaw("insert into uc_trrestricao_corte (iduc, tipo, permite_emissao_2via) values ({0}, {1}, {2}), ({3}, {4}, {5})", 5, "I", "S", 5, "O", "N");
            db.ExecuteSqlRaw("insert into consumidor_trrestricao_corte (idconsumidor, tipo, permite_emissao_2via) values ({0}, {1}, {2})", 7, "I", "S");
            db.ExecuteSqlRaw("insert into fatura_restricao_corte (idcodfatura, situacao, permite_emissao_2via) values ({0}, {1}, {2})", 2, 0, "N");
            // Classification 1, 2, 3 is set to block second copies, and every AtendimentoAviso
            // uses it.
            db.ExecuteSqlRaw("insert into atendimento_config_aviso (classificacao, subclassificacao, detalhe, bloquear_emissao_2via) values ({0}, {1}, {2}, {3})", 1, 2, 3, "S");
            AtendimentoAviso(banco, 1, "S");
            var rep = new RepUc(banco.Contexto);

            // With only an attendance whose procedente is S, the check is false.
            Assert.False(rep.VerificarRestricao2ViaFatura(5, 7, 2));

            // A second attendance with procedente D on the same classification makes the check
            // true.
            AtendimentoAviso(banco, 2, "D");
            Assert.True(rep.VerificarRestricao2ViaFatura(5, 7, 2));
        }

        [Fact]
        public void ApelidoContatoEVisaoDaUc_SalvaERecupera()
        {
            using var banco = new BancoTeste();
            InserirUcs(banco);
            banco.Contexto.Database.ExecuteSqlRaw(
                "insert into v_atendimento_uc (iduc, ruas_tipo, ruas_nome, numero_endereco, micro_geracao, tem_auto_leitura, ligado, idgrupofat, idmotivodeslig) " +
                "values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}), ({9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17})",
                5L, "R", "Das Flores", 10, "N", "S", "S", 3, 0, 6L, "AV", "Brasil", 200, "S", "N", "N", 4, 2);
            var rep = new RepUc(banco.Contexto);

            // Braces and an apostrophe in the nicknames must come back unchanged.
            rep.SalvarAvUc(new AvUcDTO { CodigoUc = 5, Icone = 2, Apelido = "Casa {praia}" });
            rep.SalvarAvUc(new AvUcDTO { CodigoUc = 6, Icone = 3, Apelido = "Loja d'Ana" });

            var apelidos = rep.RecuperarAvUc(new List<long> { 5, 6 }).OrderBy(a => a.CodigoUc).ToList();
            Assert.Equal(new[] { (5L, 2, "Casa {praia}"), (6L, 3, "Loja d'Ana") }, apelidos.Select(a => (a.CodigoUc, a.Icone, a.Apelido)));

            // UC 6 gives the consumer's name together with its own e-mail and cellphone, not those
            // of UC 5.
            var contato = rep.BuscarDadosUcFaleConosco(6);
            Assert.Equal(("Ana Souza", "ana@loja.br", "65996"), (contato.NomeRequerente, contato.EmailRequerente, contato.FoneCelular));

            // The UC codes are passed as one comma-separated string, and the test sorts the result
            // by Id instead of relying on that string's order.
            var visao = rep.VAtendimentoUc("6, 5").OrderBy(v => v.Id).ToList();
            Assert.Equal(new[] { 5L, 6L }, visao.Select(v => v.Id));
            var loja = visao[1];
            Assert.Equal(("AV", "Brasil", 200, "S", "N", "N", 4, 2),
                (loja.RuasTipo, loja.RuasNome, loja.NumeroEndereco, loja.MicroGeracao, loja.TemAutoLeitura, loja.Ligado, loja.CodigoGrupoFat, loja.CodigoMotivoDeslig));
        }

        [Fact]
        public void SalvarAvUc_ApelidoVazioGravaBrancoESegundaChamadaAtualiza()
        {
            using var banco = new BancoTeste();
            InserirUcs(banco);
            var rep = new RepUc(banco.Contexto);

            // An empty nickname is saved and returned as a single space.
            Assert.Equal(" ", rep.SalvarAvUc(new AvUcDTO { CodigoUc = 5, Icone = 1, Apelido = "" }).Apelido);
            var atualizado = rep.SalvarAvUc(new AvUcDTO { CodigoUc = 5, Icone = 4, Apelido = "Sítio" });

            Assert.Equal((4, "Sítio"), (atualizado.Icone, atualizado.Apelido));
            // The second call on UC 5 updates the first row instead of adding another.
            Assert.Equal(1, banco.Contexto.Database.SqlQueryRaw<int>("select count(*) as Value from av_uc").Single());
            // An unknown UC gives an object with empty fields, not null.
            Assert.Null(rep.BuscarDadosUcFaleConosco(99).NomeRequerente);
        }

        [Fact]
        public void VerificaEnvioDesligamentoPorManobra_DevolveFormaEAgrupamento()
        {
            using var banco = new BancoTeste();
            // A single param_cod_sms row holds sending form 2 and grouping S.
            banco.Contexto.Database.ExecuteSqlRaw(
                "insert into param_cod_sms (forma_envio_deslig, agrupa_envio_deslig) values ({0}, {1})", 2, "S");

            var forma = new RepUc(banco.Contexto).VerificaEnvioDesligamentoPorManobra();

            Assert.Equal((2, "S"), (forma.FormaEnvioDesligamento, forma.AgrupaEnvioDesligamento));
        }
    }
}
