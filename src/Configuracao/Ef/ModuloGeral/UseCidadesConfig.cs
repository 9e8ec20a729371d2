/*
 * Maps UseCidades to USE_CIDADES, storing the city name and state id while keeping the state
 * navigation out of the model.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    public class UseCidadesConfig : IEntityTypeConfiguration<UseCidades>
    {
        public void Configure(EntityTypeBuilder<UseCidades> builder)
        {
            builder.ToTable("USE_CIDADES");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDCIDADE").IsRequired();
            builder.Property(x => x.Nome).HasColumnName("NOME").HasMaxLength(100).IsRequired();
            builder.Property(x => x.CodigoUf).HasColumnName("IDUF").IsRequired();

            // Ignoring UseUf means EF neither loads nor saves it, so CodigoUf stays a plain column
            // value.
            builder.Ignore(x => x.UseUf);
        }
    }
}
