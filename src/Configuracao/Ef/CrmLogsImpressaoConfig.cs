/*
 * Maps CrmLogsImpressao onto CRM_LOGS_IMPRESSAO with Id, stored in IDSEQUENCIA, as primary key;
 * every other property maps to a column of its own without any length limit.
 */
using Dominio.Atendimentos;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class CrmLogsImpressaoConfig : IEntityTypeConfiguration<CrmLogsImpressao>
    {
        public void Configure(EntityTypeBuilder<CrmLogsImpressao> builder)
        {
            builder.ToTable("CRM_LOGS_IMPRESSAO");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDSEQUENCIA").IsRequired();
            builder.Property(x => x.CodigoLogin).HasColumnName("IDLOGIN");
            builder.Property(x => x.CodigoAtendWeb).HasColumnName("IDATEND_WEB");
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC").IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            // Codigo, not Id, is the property bound to the column named ID; the key stays on
            // IDSEQUENCIA.
            builder.Property(x => x.Codigo).HasColumnName("ID").IsRequired();
            builder.Property(x => x.Tipo).HasColumnName("TIPO").IsRequired();
            builder.Property(x => x.Origem).HasColumnName("ORIGEM").IsRequired();
            // Unlike its counterpart in Crm2Via, IDATENDIMENTO has no IsRequired, so its
            // nullability follows the CLR type of CodigoAtendimento.
            builder.Property(x => x.CodigoAtendimento).HasColumnName("IDATENDIMENTO");
        }
    }
}
