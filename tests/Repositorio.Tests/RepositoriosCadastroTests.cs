/*
 * Checks how cadastro repositories assign ids on insert. One group derives each new id from the
 * larger of the highest stored id and the highest id already in the context. A second group keeps
 * the ids the caller set. RepUcMicrogeracao refuses to insert at all. Novo builds each entity with
 * its required string columns filled, so SaveChanges can store it.
 */
using System;
using System.Linq;
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.Atendimentos;
using Dominio.ChatBot;
using Dominio.ModuloGeral;
using Dominio.ModuloGeral.Contratos;
using Microsoft.EntityFrameworkCore;
using Repositorio.AppConsumidor;
using Repositorio.Atendimentos;
using Repositorio.ChatBot;
using Repositorio.ModuloGeral;
using Repositorio.ModuloGeral.Contratos;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Xunit;

namespace Repositorio.Tests
{
    public class RepositoriosCadastroTests
    {
        [Fact]
        public void Inserir_GeraIdsAcimaDoMaiorGravadoEDoMaiorNoContexto()
        {
            VerificaIdsGerados(c => new RepCrm2Via(c));
            VerificaIdsGerados(c => new RepCrmLogsImpressao(c));
            VerificaIdsGerados(c => new RepCrmUcAdd(c));
            VerificaIdsGerados(c => new RepLogConexao(c));
            VerificaIdsGerados(c => new RepSolicitacaoFornecimento(c));
            // This repository also takes a RepUc built on the same context.
            VerificaIdsGerados(c => new RepContratoAdesaoImpressao(c, new RepUc(c)));
        }

        [Fact]
        public void Inserir_MantemIdsDadosPeloChamador()
        {
            VerificaIdsDados(c => new RepSolfornecEmailAdd(c), (x, i) => x.Id = i, x => x.Id);
            VerificaIdsDados(c => new RepSolfornecEquipamentos(c), (x, i) => x.Id = i, x => x.Id);
            VerificaIdsDados(c => new RepSimulacaoFaturamentoTmp(c), (x, i) => x.Id = i, x => x.Id);
            VerificaIdsDados(c => new RepAtendChatBot(c), (x, i) => x.Id = i, x => x.Id);
            VerificaIdsDados(c => new RepCalendarioLeituraMensal(c), (x, i) => x.Id = i, x => x.Id);
        }

        [Fact]
        public void Inserir_RepUcMicrogeracaoNaoTemSequence()
        {
            using var banco = new BancoTeste();

            Assert.Throws<NotImplementedException>(() => new RepUcMicrogeracao(banco.Contexto).Inserir(new UcMicrogeracao { Id = 1 }));
            // An empty change tracker shows the exception was raised before anything was added.
            Assert.Empty(banco.Contexto.ChangeTracker.Entries());
        }

        private static void VerificaIdsGerados<T>(Func<Contexto, RepCad<T>> criar) where T : Entidade, new()
        {
            using var banco = new BancoTeste();
            var ctx = banco.Contexto;
            var rep = criar(ctx);
            // gravado is written straight through the context and bypasses the repository's id
            // generation.
            T a = Novo<T>(ctx), b = Novo<T>(ctx), c = Novo<T>(ctx), d = Novo<T>(ctx), gravado = Novo<T>(ctx);

            rep.Inserir(a);
            // b gets 2 because a's id 1 is already tracked, even though nothing is saved yet.
            rep.Inserir(b);
            ctx.SaveChanges();
            gravado.Id = 9;
            ctx.Add(gravado);
            ctx.SaveChanges();
            // Detaching gravado means the next ids can only account for 9 by reading the database.
            ctx.Entry(gravado).State = EntityState.Detached;
            // c gets 10 from the stored maximum 9, and d gets 11 from c, which is only tracked in
            // the context.
            rep.Inserir(c);
            rep.Inserir(d);
            ctx.SaveChanges();

            Assert.Equal(new[] { 1, 2, 10, 11 }, new[] { a.Id, b.Id, c.Id, d.Id });
            Assert.Equal(new[] { 1, 2, 9, 10, 11 }, ctx.Set<T>().AsNoTracking().Select(x => x.Id).OrderBy(i => i));
        }

        /// <summary>
        /// Ids 7 and then 3 are inserted; reading back {3, 7} shows they are kept as given, not
        /// renumbered or reordered.
        /// </summary>
        private static void VerificaIdsDados<T>(Func<Contexto, IRepCad<T>> criar, Action<T, int> defineId, Func<T, long> id)
            where T : class, new()
        {
            using var banco = new BancoTeste();
            var rep = criar(banco.Contexto);
            foreach (var i in new[] { 7, 3 })
            {
                var obj = Novo<T>(banco.Contexto);
                defineId(obj, i);
                rep.Inserir(obj);
            }
            banco.Contexto.SaveChanges();

            // The id selector is a plain delegate, so it runs in memory after AsEnumerable.
            Assert.Equal(new long[] { 3, 7 }, banco.Contexto.Set<T>().AsNoTracking().AsEnumerable().Select(id).OrderBy(i => i));
        }

        private static T Novo<T>(Contexto ctx) where T : new()
        {
            var obj = new T();
            // Only strings the EF model marks as required are filled; nullable ones stay null.
            foreach (var p in ctx.Model.FindEntityType(typeof(T)).GetProperties().Where(p => p.ClrType == typeof(string) && !p.IsNullable))
            {
                p.PropertyInfo.SetValue(obj, "S");
            }
            return obj;
        }
    }
}
