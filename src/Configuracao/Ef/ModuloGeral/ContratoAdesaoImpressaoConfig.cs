/*
 * EF Core mapping of ContratoAdesaoImpressao. EF calls Configure once while it builds the model;
 * Configure names the table, takes Id as the key in IDSEQUENCIAL and gives each property its
 * column. Every column except the three print columns is marked required.
 */
using Dominio.ModuloGeral.Contratos;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    /// <summary>
    /// Maps the adhesion contracts awaiting print to CONTRATO_ADESAO_IMPRESSAO; the print columns
    /// stay empty until the contract is printed.
    /// </summary>
    public class ContratoAdesaoImpressaoConfig : IEntityTypeConfiguration<ContratoAdesaoImpressao>
    {
        public void Configure(EntityTypeBuilder<ContratoAdesaoImpressao> builder)
        {
            builder.ToTable("CONTRATO_ADESAO_IMPRESSAO");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("IDSEQUENCIAL").IsRequired();
            builder.Property(x => x.CodigoProcesso).HasColumnName("IDPROCESSO").IsRequired();
            builder.Property(x => x.OrigemContrato).HasColumnName("ORIGEM_CONTRATO").IsRequired();
            // One character; the tests store N, S and X here, and the pending list they read
            // returns the N and S rows but not the X row.
            builder.Property(x => x.ContratoImpresso).HasColumnName("CONTRATO_IMPRESSO").HasMaxLength(1).IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATAHORA").IsRequired();
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC").IsRequired();
            builder.Property(x => x.CodigoConsumidor).HasColumnName("IDCONSUMIDOR").IsRequired();
            // Without IsRequired these columns are nullable only as far as their property types
            // allow null; UsuarioImpressao holds at most 20 characters.
            builder.Property(x => x.LocalImpressao).HasColumnName("LOCAL_IMPRESSAO");
            builder.Property(x => x.DataHoraImpressao).HasColumnName("DATAHORA_IMPRESSAO");
            builder.Property(x => x.UsuarioImpressao).HasColumnName("USUARIO_IMPRESSAO").HasMaxLength(20);
        }
    }
}
