/*
 * Maps Consumidor to the CONSUMIDOR table, keyed by IDCONSUMIDOR, and declares a one-to-many link
 * to the entities in UcsVinculadas.
 */
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class ConsumidorConfig : IEntityTypeConfiguration<Consumidor>
    {
        public void Configure(EntityTypeBuilder<Consumidor> builder)
        {
            builder.ToTable("CONSUMIDOR");

            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id)
                .HasColumnName("IDCONSUMIDOR")
                .IsRequired();

            builder.Property(x => x.TipoInscricao)
                .HasColumnName("TIPO_INSCRICAO")
                .IsRequired();

            // Inscricao is capped at 18 characters and may not be null.
            builder.Property(x => x.Inscricao)
                .HasColumnName("INSCRICAO")
                .HasMaxLength(18)
                .IsRequired();

            // Each entity in UcsVinculadas points back through Consumidor and stores its owner's
            // Id in CodigoConsumidor, which serves as the foreign key.
            builder.HasMany(x => x.UcsVinculadas).WithOne(x => x.Consumidor).HasForeignKey(x => x.CodigoConsumidor);
        }

    }
}
