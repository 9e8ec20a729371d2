/*
 * Maps SolicitacoesManUc to SOLICITACOES_MAN_UC, pairing a request id with a unit code.
 */
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.AppConsumidor
{
    public class SolicitacoesManUcConfig : IEntityTypeConfiguration<SolicitacoesManUc>
    {
        public void Configure(EntityTypeBuilder<SolicitacoesManUc> builder)
        {
            builder.ToTable("SOLICITACOES_MAN_UC");
            // Only IDSOLICITACAO forms the key, so the model allows a single IDUC per request, and
            // tracking two entities with the same Id in one context throws.
            builder.HasKey(x => new { x.Id });

            builder.Property(x => x.Id).HasColumnName("IDSOLICITACAO").IsRequired();
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC").IsRequired();

        }
    }
}
