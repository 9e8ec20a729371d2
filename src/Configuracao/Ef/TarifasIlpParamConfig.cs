/*
 * Maps TarifasIlpParam onto TARIFAS_ILP_PARAM with a composite key, so one IDREGIAO value can
 * appear in several rows, each with its own validity start.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class TarifasIlpParamConfig : IEntityTypeConfiguration<TarifasIlpParam>
    {
        public void Configure(EntityTypeBuilder<TarifasIlpParam> builder)
        {
            builder.ToTable("TARIFAS_ILP_PARAM");
            // The key order is InicioVigencia then Id. Rows (start A, 5) and (start B, 5) are
            // distinct entities, and Find must receive its key values in this order.
            builder.HasKey(x => new { x.InicioVigencia, x.Id });
            builder.Property(x => x.CorpoMensagemAv).HasColumnName("CORPO_MENSAGEM_AV").HasMaxLength(2000).IsRequired();
            builder.Property(x => x.TituloMensagemAv).HasColumnName("TITULO_MENSAGEM_AV").HasMaxLength(500).IsRequired();
            builder.Property(x => x.GerarServicoAv).HasColumnName("GERAR_SERVICO_AV").HasMaxLength(1).IsRequired();
            builder.Property(x => x.InicioVigencia).HasColumnName("INICIO_VIGENCIA").IsRequired();
            builder.Property(x => x.Id).HasColumnName("IDREGIAO").IsRequired();
        }
    }
}
