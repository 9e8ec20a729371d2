/*
 * Tests MultiBancoRepositorioBase.SqlQuery, which fills a type from raw query rows by column name.
 * Integer and decimal cells land in decimal properties, 3 lands in decimal?, 1 and 0 become
 * EnumSimNao.Sim and Nao, and 7 fills the inherited Id. A null cell leaves the property's
 * initializer, so nome in row 1 keeps padrão and taxa in row 2 keeps 9m. The column sobra, which
 * has no property, is ignored.
 */
using Dominio.Usuarios;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Repositorio.Base;
using Xunit;

namespace Repositorio.Tests
{
    public class MultiBancoRepositorioBaseTests
    {
        private class Linha : Entidade
        {
            public decimal Valor { get; set; }
            public decimal? Taxa { get; set; } = 9m;
            public EnumSimNao Situacao { get; set; }
            public string Nome { get; set; } = "padrão";
        }

        [Fact]
        public void SqlQuery_ConverteNumerosEEnumsPreenchendoHerdadasEIgnorandoNulosESobras()
        {
            using var banco = new BancoTeste();

            var linhas = MultiBancoRepositorioBase.SqlQuery<Linha>(banco.Contexto,
                @"select 7 as id, 12.5 as valor, 3 as taxa, 1 as situacao, null as nome, 'x' as sobra
                  union all
                  select 8, 2, null, 0, 'dois', 'y'");

            Assert.Equal(2, linhas.Count);
            Assert.Equal((7, 12.5m, (decimal?)3m, EnumSimNao.Sim, "padrão"),
                (linhas[0].Id, linhas[0].Valor, linhas[0].Taxa, linhas[0].Situacao, linhas[0].Nome));
            Assert.Equal((8, 2m, (decimal?)9m, EnumSimNao.Nao, "dois"),
                (linhas[1].Id, linhas[1].Valor, linhas[1].Taxa, linhas[1].Situacao, linhas[1].Nome));
        }
    }
}
