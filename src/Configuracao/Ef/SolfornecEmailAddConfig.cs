/*
 * Maps SolfornecEmailAdd onto CRM_SOLICITACAO_FORNEC_EMAILAD, storing required e-mails of up to
 * 200 characters under a parent sequence number.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class SolfornecEmailAddConfig : IEntityTypeConfiguration<SolfornecEmailAdd>
    {
        public void Configure(EntityTypeBuilder<SolfornecEmailAdd> builder)
        {
            builder.ToTable("CRM_SOLICITACAO_FORNEC_EMAILAD");

            // The key is composite in this order, so DbSet.Find takes (CodigoSequenciaSolFornec,
            // Id). For example, Id 1 may appear under both sequence 10 and sequence 11.
            builder.HasKey(x => new { x.CodigoSequenciaSolFornec, x.Id });

            builder.Property(x => x.Email)
                .HasColumnName("EMAIL")
                .HasMaxLength(200)
                .IsRequired();

            builder.Property(x => x.Id)
                .HasColumnName("IDSEQUENCIAL")
                .IsRequired();

            builder.Property(x => x.CodigoSequenciaSolFornec)
                .HasColumnName("IDSEQUENCIASOLFORNEC")
                .IsRequired();
        }
    }
}
