/*
 * Maps UseSistemas onto USE_SISTEMAS, keyed by IDSISTEMA.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class UseSistemasConfig : IEntityTypeConfiguration<UseSistemas>
    {
        public void Configure(EntityTypeBuilder<UseSistemas> builder)
        {
            builder.ToTable("USE_SISTEMAS");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDSISTEMA").IsRequired();
            // URL_API has no IsRequired call, so whether it accepts NULL follows the property's
            // CLR type. Its size is capped at 1000 characters.
            builder.Property(x => x.UrlApi).HasColumnName("URL_API").HasMaxLength(1000);
        }
    }
}
