/*
 * Maps SolfornecEquipamentos onto CRM_SOLICITACAO_FORNEC_EQUIPTO, one row per equipment with its
 * required watts and quantity under a parent sequence number.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class SolfornecEquipamentosConfig : IEntityTypeConfiguration<SolfornecEquipamentos>
    {
        public void Configure(EntityTypeBuilder<SolfornecEquipamentos> builder)
        {
            builder.ToTable("CRM_SOLICITACAO_FORNEC_EQUIPTO");

            // The key is composite in this order, so Find takes (CodigoSequenciaSolFornec, Id);
            // the same IDEQUIPAMENTO may repeat under different sequence numbers but not within
            // one.
            builder.HasKey(x => new { x.CodigoSequenciaSolFornec, x.Id });

            builder.Property(x => x.Watts)
                .HasColumnName("WATTS")
                .IsRequired();

            builder.Property(x => x.Qtde)
                .HasColumnName("QTDE")
                .IsRequired();

            builder.Property(x => x.Id)
                .HasColumnName("IDEQUIPAMENTO")
                .IsRequired();

            builder.Property(x => x.CodigoSequenciaSolFornec)
                .HasColumnName("IDSEQUENCIASOLFORNEC")
                .IsRequired();
        }
    }
}
