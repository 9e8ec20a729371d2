/*
 * Maps the CalendarioLeituraMensal entity onto the CALENDARIO_LEITURA_MENSAL table, keyed by
 * IDCALENDARIO, and gives each property an explicit column name.
 */
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.AppConsumidor
{
    public class CalendarioLeituraMensalConfig : IEntityTypeConfiguration<CalendarioLeituraMensal>
    {
        public void Configure(EntityTypeBuilder<CalendarioLeituraMensal> builder)
        {
            builder.ToTable("CALENDARIO_LEITURA_MENSAL");
            builder.HasKey(x => new { x.Id });
            builder.Property(x => x.Id).HasColumnName("IDCALENDARIO").IsRequired();
            builder.Property(x => x.Competencia).HasColumnName("COMPETENCIA").IsRequired();
            // Leitura is the only property here not marked required, so whether its column accepts
            // null follows the property's CLR type.
            builder.Property(x => x.Leitura).HasColumnName("LEITURA");
            builder.Property(x => x.Apresentacao).HasColumnName("APRESENTACAO").IsRequired();

        }
    }
}
