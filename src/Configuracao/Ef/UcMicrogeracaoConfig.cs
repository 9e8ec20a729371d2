/*
 * Maps UcMicrogeracao onto UC_MICROGERACAO with only its key, IDUC, configured explicitly. Any
 * other property follows EF Core naming conventions.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class UcMicrogeracaoConfig : IEntityTypeConfiguration<UcMicrogeracao>
    {
        public void Configure(EntityTypeBuilder<UcMicrogeracao> builder)
        {
            builder.ToTable("UC_MICROGERACAO");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDUC").IsRequired();
        }
    }
}
