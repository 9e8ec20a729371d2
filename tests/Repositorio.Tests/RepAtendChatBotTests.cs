/*
 * Tests the queries of RepAtendChatBot and its one insert, on a BancoTeste filled by parameterized
 * SQL. Each test seeds rows that a query should skip beside the rows it should return. It then
 * checks what comes back, what an unknown code gives and, for the insert, the rows left in
 * crm_atend_chatbot_web.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Repositorio.ChatBot;
using Xunit;

namespace Repositorio.Tests
{
    public class RepAtendChatBotTests
    {
        /// <summary>
        /// Each consumer has one UC. UC 5 of consumer 1 has a landline, and UC 6 of consumer 2 has
        /// a single space as its landline plus a cellphone.
        /// </summary>
        private static void InserirUcs(BancoTeste banco)
        {
            var bd = banco.Contexto.Database;
            bd.ExecuteSqlRaw("insert into consumidor (idconsumidor, tipo_inscricao, inscricao, nome) values ({0}, 1, {1}, {2}), ({3}, 1, {4}, {5})",
                1, "12345678901", "Maria Souza", 2, "98765432100", "Joao Lima");
            bd.ExecuteSqlRaw("insert into uc (iduc, idconsumidor, fone, fone_celular) values ({0}, {1}, {2}, {3}), ({4}, {5}, {6}, {7})",
                5L, 1, "3333-1111", "99999-0001", 6L, 2, " ", "99999-0002");
        }

        [Fact]
        public void Faturas_RecuperaAbertasPixEUltimaFaturaDaUc()
        {
            using var banco = new BancoTeste();
            var bd = banco.Contexto.Database;
            bd.ExecuteSqlRaw("insert into calculo_dados (idcalculo, tipo_calculo) values ({0}, {1})", 1, 1);
            // Every invoice belongs to UC 5 and calculation 1, and its fiscal number is 1000 plus
            // its id, so invoice 11 must come back as document 1011.
            void Fatura(int id, int consumidor, DateTime vcto, decimal valor, int motivoBaixa, string retificado, int anoMes) =>
                bd.ExecuteSqlRaw("insert into fatura (idcodfatura, iduc, idconsumidor, numero_fiscal, vcto, valor_total, motivo_baixa, idcalculo, tipo_calculo, retificado, refaturamento, ano_mes) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11})",
                    id, 5L, consumidor, 1000L + id, vcto, valor, motivoBaixa, 1, 1, retificado, 0, anoMes);
            Fatura(10, 1, new DateTime(2024, 4, 10), 120.50m, 0, "N", 202404);
            Fatura(11, 1, new DateTime(2024, 5, 10), 98.25m, 0, "N", 202405);
            // Invoice 12 has settlement motive 1 and is marked retificado, and invoice 13 belongs
            // to consumer 2. That leaves 10 and 11 open for UC 5 and consumer 1.
            Fatura(12, 1, new DateTime(2024, 6, 10), 80m, 1, "S", 202406);
            Fatura(13, 2, new DateTime(2024, 7, 10), 75m, 0, "N", 202407);
            // Only invoice 11 has a PIX code; invoice 10 is expected to give null.
            bd.ExecuteSqlRaw("insert into fatura_pix (idcodfatura, emvqrcode) values ({0}, {1})", 11, "00020126PIX11");
            var rep = new RepAtendChatBot(banco.Contexto);

            var abertas = rep.RecuperaFaturasEmAberto(5, 1).OrderBy(f => f.CodigoFatura).ToList();

            Assert.Equal(new[] { 10, 11 }, abertas.Select(f => f.CodigoFatura));
            Assert.Equal(1011L, abertas[1].NumeroDocumento);
            Assert.Equal(new DateTime(2024, 5, 10), abertas[1].Vencimento);
            Assert.Equal(98.25m, abertas[1].ValorTotal);
            Assert.Equal("00020126PIX11", rep.RecuperarDadosPix(11).PixEmvqrcode);
            Assert.Null(rep.RecuperarDadosPix(10));
            // The last invoice of UC 5 for consumer 1 is expected to be 11, so the later invoices
            // 12 and 13, already excluded above, are skipped here too.
            Assert.Equal(11, rep.RecuperarUltimaFaturaUc(5, 1).CodigoFatura);
        }

        [Fact]
        public void Religacao_SemPendenteDevolvePrazoPadraoEBuscaServicoEConsumidor()
        {
            using var banco = new BancoTeste();
            InserirUcs(banco);
            var bd = banco.Contexto.Database;
            // The only reconnection of UC 5 has situation 1. The expected 1 January 1900 shows
            // that this row does not count as pending and that this fixed date is returned when
            // nothing is pending.
            bd.ExecuteSqlRaw("insert into religacoes (iduc, data, urgencia, situacao) values ({0}, {1}, {2}, {3})", 5L, new DateTime(2024, 5, 2), "S", 1);
            // Request 100 belongs to process 40 and request 101 to process 41; placeholder {1}
            // fills both dates.
            bd.ExecuteSqlRaw("insert into solicitacoes (idsolicitacao, data_sol, data_finalizacao_prevista, idprocesso, idservico) values ({0}, {1}, {1}, {2}, {3}), ({4}, {1}, {1}, {5}, {6})",
                100, new DateTime(2024, 5, 2), 40, 7, 101, 41, 8);
            var rep = new RepAtendChatBot(banco.Contexto);

            var servico = rep.BuscaDadosServicoGeradoReligacaoChatBot(41);
            var consumidor = rep.BuscaDadosConsumidorParaReligacao(6);

            Assert.Equal(new DateTime(1900, 1, 1), rep.CarregarDataPrazoReligacaoEmAberto(5));
            Assert.Equal((101, 8), (servico.CodigoSolicitacao, servico.CodigoServico));
            // UC 6 yields the code, name and inscription of consumer 2, and an unknown UC yields
            // null.
            Assert.Equal((2, "Joao Lima", "98765432100"), (consumidor.CodigoConsumidor, consumidor.Nome, consumidor.Inscricao));
            Assert.Null(rep.BuscaDadosConsumidorParaReligacao(999));
        }

        [Fact]
        public void UcEAtendimento_RecuperaDadosUcEquipePostoEVinculaAtendimentoWeb()
        {
            using var banco = new BancoTeste();
            InserirUcs(banco);
            var bd = banco.Contexto.Database;
            // There are two parameter rows, and the expected posto 3 and equipe 4 are those of row
            // 1.
            bd.ExecuteSqlRaw("insert into param_atendimento (idparametros, idpostoatendimento_web, idequipe_web) values ({0}, {1}, {2}), ({3}, {4}, {5})", 1, 3, 4, 2, 9, 9);
            var rep = new RepAtendChatBot(banco.Contexto);

            var comFone = rep.RecuperarDadosUcAtendChatBot(5);
            var semFone = rep.RecuperarDadosUcAtendChatBot(6);
            var equipePosto = rep.BuscaDadosEquipePostoAtendimentoWeb();
            rep.VincularChatBotAtendWeb(7, 70);
            rep.VincularChatBotAtendWeb(8, 80);

            Assert.Equal((5L, "3333-1111", "Maria Souza"), (comFone.CodigoUc, comFone.Fone, comFone.Nome));
            // The landline of UC 6 is a single space, so its cellphone is expected in Fone.
            Assert.Equal((6L, "99999-0002", "Joao Lima"), (semFone.CodigoUc, semFone.Fone, semFone.Nome));
            Assert.Null(rep.RecuperarDadosUcAtendChatBot(999));
            Assert.Equal((3, 4), (equipePosto.CodigoPostoAtendimentoWeb, equipePosto.CodigoEquipeWeb));
            // Each link call writes one row that pairs the chatbot attendance with the web
            // attendance.
            Assert.Equal(new[] { 70, 80 }, bd.SqlQueryRaw<int>("select idatendimento as Value from crm_atend_chatbot_web where idatend_chatbot in (7, 8) order by idatend_chatbot").ToList());
        }
    }
}
