/*
 * Tests the raw-SQL helpers on the context against a BancoTeste database. Scalar helpers read the
 * first column of the first row and fall back to 0, 0m or "0" when there is no row or the value is
 * null. List helpers read the first column of every row. SqlAlternativeQuery maps result columns
 * by name onto an entity and converts numeric values to each property's type.
 */
using System;
using Dominio.Usuarios;
using Microsoft.Data.Sqlite;
using Repositorio.Infra;
using Seldavio.NetCore.Domain.Base.Entidades;
using Xunit;

namespace Repositorio.Tests
{
    public class RepositorioUtilsTests
    {
        /// <summary>
        /// Each property has a different target type (nullable int, long, decimal, bool, enum,
        /// string with a default), so one query exercises each conversion.
        /// </summary>
        private class Linha : Entidade
        {
            public int? Numero { get; set; }
            public long Codigo { get; set; }
            public decimal Valor { get; set; }
            public bool Ativo { get; set; }
            public EnumSimNao Situacao { get; set; }
            public string Nome { get; set; } = "padrão";
        }

        [Fact]
        public void SqlQueryRetornaValor_LePrimeiraColunaDaPrimeiraLinhaOuZero()
        {
            using var banco = new BancoTeste();
            var contexto = banco.Contexto;

            // Two rows and two columns are returned, but only the first cell, 42, is used.
            Assert.Equal(42, contexto.SqlQueryRetornaIntValor("select 42, 7 union all select 43, 8"));
            Assert.Equal("abc", contexto.SqlQueryRetornaStringValor("select 'abc'"));
            Assert.Equal(2.5m, contexto.SqlQueryRetornaDecimalValor("select 2.5"));
            Assert.Equal(new DateTime(2024, 3, 5, 10, 30, 0), contexto.SqlQueryRetornaDateTimeValor("select '2024-03-05 10:30:00'"));
            Assert.Equal(0, contexto.SqlQueryRetornaIntValor("select 1 from dual where 1 = 0"));
            // The string helper falls back to "0", not an empty string.
            Assert.Equal("0", contexto.SqlQueryRetornaStringValor("select 'x' from dual where 1 = 0"));
            Assert.Equal(0, contexto.SqlQueryRetornaIntValor("select null"));
            Assert.Equal(0m, contexto.SqlQueryRetornaDecimalValor("select null"));
        }

        [Fact]
        public void SqlQueryRetornaLista_LePrimeiraColunaDeCadaLinha()
        {
            using var banco = new BancoTeste();
            var contexto = banco.Contexto;

            Assert.Equal(new[] { "a", "b" }, contexto.SqlQueryRetornaListaStringValor("select 'a', 1 union all select 'b', 2"));
            Assert.Equal(new[] { 1.5m, 2.25m }, contexto.SqlQueryRetornaListaDecimalValor("select 1.5 union all select 2.25"));
            Assert.Empty(contexto.SqlQueryRetornaListaIntValor("select 1 from dual where 1 = 0"));
            // The test pins that the int list helper throws InvalidCastException on these integer
            // rows, while the empty result above gives an empty list.
            Assert.Throws<InvalidCastException>(() => contexto.SqlQueryRetornaListaIntValor("select 1 union all select 2"));
        }

        [Fact]
        public void SqlAlternativeQuery_MapeiaColunasPeloNomeConvertendoNumericos()
        {
            using var banco = new BancoTeste();

            // Column names differ in case from the properties, the extra column sobra has no
            // property, and the second row's codigo comes from the bound parameter set to 21.
            var linhas = banco.Contexto.SqlAlternativeQuery<Linha>(
                @"select 9 as ID, 3 as NUMERO, 20 as codigo, 1.5 as Valor, 1 as ativo, 1 as situacao, 'um' as nome, 'x' as sobra
                  union all
                  select 9, null, @codigo, 4, 0, null, null, 'y'
                  union all
                  select 9, 5, 22, 0, 0, 1.0, 'três', 'z'",
                new SqliteParameter("@codigo", 21L));

            Assert.Equal(3, linhas.Count);
            // Id stays 0 even though every row selects 9 as ID, while NUMERO maps to Numero and 1
            // maps to true and EnumSimNao.Sim.
            Assert.Equal((0, (int?)3, 20L, 1.5m, true, EnumSimNao.Sim, "um"),
                (linhas[0].Id, linhas[0].Numero, linhas[0].Codigo, linhas[0].Valor, linhas[0].Ativo, linhas[0].Situacao, linhas[0].Nome));
            // In row two, null Numero reads as 0 rather than null, null situacao as Nao, null nome
            // replaces the "padrão" default, and integer 4 becomes 4m.
            Assert.Equal(((int?)0, 21L, 4m, false, EnumSimNao.Nao, (string)null),
                (linhas[1].Numero, linhas[1].Codigo, linhas[1].Valor, linhas[1].Ativo, linhas[1].Situacao, linhas[1].Nome));
            // A real value of 1.0 also converts to the enum member Sim.
            Assert.Equal(EnumSimNao.Sim, linhas[2].Situacao);
        }
    }
}
