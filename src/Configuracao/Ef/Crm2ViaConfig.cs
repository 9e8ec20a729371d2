/*
 * Maps the Crm2Via entity onto the CRM_2VIA table, binding each property to its column, with Id,
 * stored in IDSEQUENCIA, as primary key; Fone and UsuarioAnalise carry length limits of 12 and 20.
 */
using Dominio.Atendimentos;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class Crm2ViaConfig : IEntityTypeConfiguration<Crm2Via>
    {
        public void Configure(EntityTypeBuilder<Crm2Via> builder)
        {
            builder.ToTable("CRM_2VIA");
            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id).HasColumnName("IDSEQUENCIA").IsRequired();
            // IDLOGIN and IDATEND_WEB are the only columns here without IsRequired, so whether
            // they may hold null follows the CLR types of CodigoLogin and CodigoAtendWeb.
            builder.Property(x => x.CodigoLogin).HasColumnName("IDLOGIN");
            builder.Property(x => x.CodigoAtendWeb).HasColumnName("IDATEND_WEB");
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC").IsRequired();
            builder.Property(x => x.AnoMes).HasColumnName("ANO_MES").IsRequired();
            builder.Property(x => x.CodigoAtendimento).HasColumnName("IDATENDIMENTO").IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            builder.Property(x => x.Status).HasColumnName("STATUS").IsRequired();
            builder.Property(x => x.Fone).HasMaxLength(12).HasColumnName("FONE").IsRequired();
            builder.Property(x => x.UsuarioAnalise).HasMaxLength(20).HasColumnName("USUARIO_ANALISE").IsRequired();
        }
    }
}
