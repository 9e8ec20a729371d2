/*
 * Checks that the model maps 29 entity types, among them CONTRATO_ADESAO_IMPRESSAO and PROCESSOS,
 * and that EnsureCreated made a SQLite table for each.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Repositorio.Tests
{
    public class ContextoBancoTests
    {
        [Fact]
        public void EnsureCreated_CriaTodasAsTabelasMapeadas()
        {
            using var banco = new BancoTeste();
            var tabelasMapeadas = banco.Contexto.Model.GetEntityTypes().Select(e => e.GetTableName()).ToList();
            // SqlQueryRaw of a scalar type reads a column named Value, hence the alias on the name
            // column of sqlite_master.
            var tabelasCriadas = banco.Contexto.Database
                .SqlQueryRaw<string>("select name as Value from sqlite_master where type = 'table'")
                .ToList();

            Assert.Contains("CONTRATO_ADESAO_IMPRESSAO", tabelasMapeadas);
            Assert.Contains("PROCESSOS", tabelasMapeadas);
            Assert.Equal(29, tabelasMapeadas.Count);
            Assert.All(tabelasMapeadas, t => Assert.Contains(t, tabelasCriadas));
        }
    }
}
