/*
 * Maps Uc onto the UC table, keyed by IDUC, and maps IDCONSUMIDOR as its only other column.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class UcConfig : IEntityTypeConfiguration<Uc>
    {
        public void Configure(EntityTypeBuilder<Uc> builder)
        {
            builder.ToTable("UC");
            builder.HasKey(x => x.Id);
            // The 12-character limit fixes the size of the key column that migrations create.
            builder.Property(x => x.Id).HasColumnName("IDUC").HasMaxLength(12).IsRequired();
            builder.Property(x => x.CodigoConsumidor).HasColumnName("IDCONSUMIDOR").IsRequired();
        }
    }
}
