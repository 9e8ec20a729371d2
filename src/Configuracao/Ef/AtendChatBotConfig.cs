/*
 * Maps the AtendChatBot entity onto the CRM_ATEND_CHATBOT table for Entity Framework Core, which
 * calls Configure while building its model, binding each property to a named column with Id as
 * primary key.
 */
using Dominio.ChatBot;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class AtendChatBotConfig : IEntityTypeConfiguration<AtendChatBot>
    {
        public void Configure(EntityTypeBuilder<AtendChatBot> builder)
        {
            builder.ToTable("CRM_ATEND_CHATBOT");

            // An anonymous type with a single member gives a one-column key on Id, the same result
            // as HasKey(x => x.Id).
            builder.HasKey(x => new
            {
                x.Id
            });

            builder.Property(x => x.Id).HasColumnName("IDATEND_CHATBOT").IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            // IDUC alone lacks IsRequired, so its nullability follows the CLR type of CodigoUc.
            builder.Property(x => x.CodigoUc).HasColumnName("IDUC");
            builder.Property(x => x.Ano).HasColumnName("ANO").IsRequired();
            builder.Property(x => x.Nome).HasMaxLength(60).HasColumnName("NOME").IsRequired();
            builder.Property(x => x.Fone).HasMaxLength(12).HasColumnName("FONE").IsRequired();
        }
    }
}
