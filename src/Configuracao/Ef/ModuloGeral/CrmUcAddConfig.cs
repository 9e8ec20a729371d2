/*
 * Maps the CrmUcAdd entity onto the CRM_UC_ADD table for Entity Framework Core, which runs
 * Configure once while building the model when this configuration is applied to a context. Each
 * property gets an explicit column name, so renaming a property leaves its stored column
 * unchanged.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    public class CrmUcAddConfig : IEntityTypeConfiguration<CrmUcAdd>
    {
        public void Configure(EntityTypeBuilder<CrmUcAdd> builder)
        {
            builder.ToTable("CRM_UC_ADD");
            // Id alone is the primary key, so the change tracker holds at most one CrmUcAdd
            // instance for each IDSEQUENCIAL value.
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDSEQUENCIAL").IsRequired();
            builder.Property(x => x.CodigoUsuario).HasColumnName("IDUSUARIO").IsRequired();
            builder.Property(x => x.CodigoUcAdd).HasColumnName("IDUC_ADD").IsRequired();
            // Every column mapped here is required, so migrations create it NOT NULL. HasMaxLength
            // only sets the column size, so an over-long string is not caught by EF Core itself.
            builder.Property(x => x.Status).HasColumnName("STATUS").HasMaxLength(2).IsRequired();
            builder.Property(x => x.InscricaoUsuario).HasColumnName("INSCRICAO_USUARIO").HasMaxLength(18).IsRequired();
            builder.Property(x => x.InscricaoUcAdd).HasColumnName("INSCRICAO_UC_ADD").HasMaxLength(18).IsRequired();
            builder.Property(x => x.Observacao).HasColumnName("OBSERVACAO").HasMaxLength(250).IsRequired();
            builder.Property(x => x.CodigoAtendimento).HasColumnName("IDATENDIMENTO").IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            builder.Property(x => x.UsuarioAnalise).HasColumnName("USUARIO_ANALISE").IsRequired();
            builder.Property(x => x.NomeRequerente).HasColumnName("NOME_REQUERENTE").HasMaxLength(100).IsRequired();
            builder.Property(x => x.FoneCelular).HasColumnName("FONE").HasMaxLength(12).IsRequired();
        }
    }
}
