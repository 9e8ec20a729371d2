/*
 * Maps Itens to the ITENS table, with IDITEM as its single-column key and a required NOME.
 */
using Microsoft.EntityFrameworkCore;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class ItensConfig : IEntityTypeConfiguration<Itens>
    {
        public void Configure(EntityTypeBuilder<Itens> builder)
        {
            builder.ToTable("ITENS");

            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id)
                .HasColumnName("IDITEM")
                .IsRequired();

            // Nome holds at most 50 characters, so longer names fail to save into a column built
            // from this model.
            builder.Property(x => x.Nome)
                .HasColumnName("NOME")
                .HasMaxLength(50)
                .IsRequired();
        }
    }    
}
