/*
 * Maps UseUf to USE_UF: an IDUF key and a required Sigla of at most two characters.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    public class UseUfConfig : IEntityTypeConfiguration<UseUf>
    {
        public void Configure(EntityTypeBuilder<UseUf> builder)
        {
            builder.ToTable("USE_UF");
            // Rows are identified by IDUF, the same column name that UseCidadesConfig maps to
            // CodigoUf.
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDUF").IsRequired();
            builder.Property(x => x.Sigla).HasColumnName("SIGLA").HasMaxLength(2).IsRequired();

        }
    }
}
