/*
 * Maps CrmNivelDeTensao onto CRM_NIVEL_TENSAO with Id, stored in IDSEQUENCIA, as primary key;
 * every mapped property is marked required, so the model treats each column as non-null, and the
 * string columns get maximum lengths that bound what fits in the table.
 */
using Dominio.Atendimentos.NiveisDeTensao;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class CrmNivelDeTensaoConfig : IEntityTypeConfiguration<CrmNivelDeTensao>
    {
        public void Configure(EntityTypeBuilder<CrmNivelDeTensao> builder)
        {
            builder.ToTable("CRM_NIVEL_TENSAO");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDSEQUENCIA").IsRequired();
            builder.Property(x => x.CodigoLogin).HasColumnName("IDLOGIN").IsRequired();
            builder.Property(x => x.CodigoAtendimentoWeb).HasColumnName("IDATEND_WEB").IsRequired();
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC").IsRequired();
            // Observacao allows up to 255 characters, the widest limit in this mapping.
            builder.Property(x => x.Observacao).HasColumnName("OBSERVACAO").IsRequired().HasMaxLength(255);
            builder.Property(x => x.CodigoAtendimento).HasColumnName("IDATENDIMENTO").IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            builder.Property(x => x.Status).HasColumnName("STATUS").IsRequired();
            builder.Property(x => x.Fone).HasColumnName("FONE").IsRequired().HasMaxLength(12);
            builder.Property(x => x.UsuarioAnalise).HasColumnName("USUARIO_ANALISE").IsRequired().HasMaxLength(20);
            builder.Property(x => x.CodigoTipoAnormalidade).HasColumnName("IDTIPOANORMALIDADE").IsRequired();
            // DescricaoHorario is capped at 100 characters.
            builder.Property(x => x.DescricaoHorario).HasColumnName("DESCRICAO_HORARIO").IsRequired().HasMaxLength(100);
            // A maximum length of 1 leaves room for a single character, so any longer value
            // exceeds the column.
            builder.Property(x => x.FormaComunicacaoCons).HasColumnName("FORMA_COMUNICACAO_CONS").IsRequired().HasMaxLength(1);
        }
    }
}
