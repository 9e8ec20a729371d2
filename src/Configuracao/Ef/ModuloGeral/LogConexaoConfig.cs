/*
 * Maps LogConexao to CRM_LOGS_CONEXAO, one row per IDLOG, holding unit, type, origin IP, machine,
 * observation and timestamp.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    public class LogConexaoConfig : IEntityTypeConfiguration<LogConexao>
    {
        public void Configure(EntityTypeBuilder<LogConexao> builder)
        {
            builder.ToTable("CRM_LOGS_CONEXAO");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDLOG").IsRequired();
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC").IsRequired();
            builder.Property(x => x.Tipo).HasColumnName("TIPO").IsRequired();
            builder.Property(x => x.IP).HasColumnName("IP").HasMaxLength(15).IsRequired();
            builder.Property(x => x.Maquina).HasColumnName("MAQUINA").HasMaxLength(50).IsRequired();
            builder.Property(x => x.Digito).HasColumnName("DIGITO").IsRequired();
            builder.Property(x => x.Observacao).HasColumnName("OBSERVACAO").HasMaxLength(255).IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            // IDAVUSUARIOS is the one column here without IsRequired, so it may be null when
            // CodigoAvUsuario has a nullable type.
            builder.Property(x => x.CodigoAvUsuario).HasColumnName("IDAVUSUARIOS");
        }
    }
}
