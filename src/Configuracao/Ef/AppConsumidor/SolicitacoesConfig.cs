/*
 * Maps Solicitacoes to the SOLICITACOES table keyed by IDSOLICITACAO, with the request date and
 * the expected completion date as required columns.
 */
using Dominio.AppConsumidor.Solicitacoes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.AppConsumidor
{
    public class SolicitacoesConfig : IEntityTypeConfiguration<Solicitacoes>
    {
        public void Configure(EntityTypeBuilder<Solicitacoes> builder)
        {
            builder.ToTable("SOLICITACOES");
            // A one-member anonymous key behaves exactly like keying on Id directly.
            builder.HasKey(x => new { x.Id });

            builder.Property(x => x.Id).HasColumnName("IDSOLICITACAO").IsRequired();
            builder.Property(x => x.dataSolicitacao).HasColumnName("DATA_SOL").IsRequired();
            builder.Property(x => x.dataFinalizacaoPrevista).HasColumnName("DATA_FINALIZACAO_PREVISTA").IsRequired();
        }
    }
}
