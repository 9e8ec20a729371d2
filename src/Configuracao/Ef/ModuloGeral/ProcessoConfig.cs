/*
 * Maps Processo to the PROCESSOS table with IDPROCESSO as its key; any other properties of
 * Processo fall to EF Core naming conventions.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    public class ProcessoConfig : IEntityTypeConfiguration<Processo>
    {
        public void Configure(EntityTypeBuilder<Processo> builder)
        {
            builder.ToTable("PROCESSOS");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDPROCESSO").IsRequired();
        }
    }
}
