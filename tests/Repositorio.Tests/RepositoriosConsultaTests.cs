/*
 * Seeds several entity types directly through the context, saves them and clears the tracker. Each
 * repository's Recuperar must then return the stored rows with their values. For Consumidor,
 * Include must load the linked Uc rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Repositorio.AppConsumidor;
using Repositorio.ModuloGeral;
using Xunit;

namespace Repositorio.Tests
{
    public class RepositoriosConsultaTests
    {
        [Fact]
        public void Recuperar_DevolveRegistrosGravados()
        {
            using var banco = new BancoTeste();
            var ctx = banco.Contexto;
            // Both TarifasIlpParam rows use Id 1 with different InicioVigencia, and both are
            // expected back. The first bandeira has no BandeiraPatamar, the second UseSistemas has
            // no UrlApi, and the Uc rows are stored only through each Consumidor's UcsVinculadas.
            ctx.AddRange(
                new UseUf { Id = 1, Sigla = "SP" }, new UseUf { Id = 2, Sigla = "MG" },
                new Itens { Id = 1, Nome = "Consumo" }, new Itens { Id = 2, Nome = "Multa" },
                new TarifasIlpParam { Id = 1, InicioVigencia = new DateTime(2024, 1, 1), CorpoMensagemAv = "c", TituloMensagemAv = "Aviso 2024", GerarServicoAv = "S" },
                new TarifasIlpParam { Id = 1, InicioVigencia = new DateTime(2025, 1, 1), CorpoMensagemAv = "c", TituloMensagemAv = "Aviso 2025", GerarServicoAv = "N" },
                new BandeiraTarifariaMensal { AnoMes = new DateTime(2024, 5, 1), Bandeira = 1 },
                new BandeiraTarifariaMensal { AnoMes = new DateTime(2024, 6, 1), Bandeira = 3, BandeiraPatamar = 2 },
                new SolicitacoesManUc { Id = 1, CodigoUc = 50 }, new SolicitacoesManUc { Id = 2, CodigoUc = 60 },
                new UseSistemas { Id = 1, UrlApi = "https://a" }, new UseSistemas { Id = 2 },
                new Consumidor { Id = 5, Inscricao = "111", UcsVinculadas = new List<Uc> { new Uc { Id = 50 }, new Uc { Id = 51 } } },
                new Consumidor { Id = 6, Inscricao = "222", UcsVinculadas = new List<Uc> { new Uc { Id = 60 } } });
            ctx.SaveChanges();
            // Clearing the tracker makes the queries below build their results from the database
            // instead of the seeded instances.
            ctx.ChangeTracker.Clear();

            Assert.Equal(new[] { "SP", "MG" }, new RepUseUf(ctx).Recuperar().OrderBy(x => x.Id).Select(x => x.Sigla));
            Assert.Equal(new[] { "Consumo", "Multa" }, new RepItens(ctx).Recuperar().OrderBy(x => x.Id).Select(x => x.Nome));
            Assert.Equal(new[] { "Aviso 2024", "Aviso 2025" }, new RepTarifasIlpParam(ctx).Recuperar().OrderBy(x => x.InicioVigencia).Select(x => x.TituloMensagemAv));
            // (1, 0) shows that the unset BandeiraPatamar reads back as 0.
            Assert.Equal(new[] { (1, 0), (3, 2) }, new RepBandeiraTarifariaMensal(ctx).Recuperar().OrderBy(x => x.AnoMes).AsEnumerable().Select(x => (x.Bandeira, x.BandeiraPatamar)));
            Assert.Equal(new[] { 50L, 60L }, new RepSolicitacoesManUc(ctx).Recuperar().OrderBy(x => x.Id).Select(x => x.CodigoUc));
            Assert.Equal(new[] { "https://a", null }, new RepUseSistemas(ctx).Recuperar().OrderBy(x => x.Id).Select(x => x.UrlApi));
            // All three Uc rows are found even though they were added only as navigation children.
            Assert.Equal(new[] { 50L, 51L, 60L }, new RepUc(ctx).Recuperar().OrderBy(x => x.Id).Select(x => x.Id));

            // Without Include, UcsVinculadas would not be loaded by this query.
            var consumidores = new RepConsumidor(ctx).Recuperar().Include(x => x.UcsVinculadas).OrderBy(x => x.Id).ToList();
            Assert.Equal(new[] { "111", "222" }, consumidores.Select(x => x.Inscricao));
            // The linked ids are sorted because Include does not guarantee their order.
            Assert.Equal(new[] { 50L, 51L }, consumidores[0].UcsVinculadas.Select(x => x.Id).OrderBy(i => i));
            Assert.Equal(60L, Assert.Single(consumidores[1].UcsVinculadas).Id);
        }
    }
}
