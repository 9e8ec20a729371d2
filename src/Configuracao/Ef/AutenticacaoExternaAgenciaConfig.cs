/*
 * Maps AutenticacaoExternaAgencia onto V_AUTENTICACAOEXTERNA_AGENCIA, keyed by Id, with the client
 * id and secret columns marked required and capped at 100 characters.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class AutenticacaoExternaAgenciaConfig : IEntityTypeConfiguration<AutenticacaoExternaAgencia>
    {
        public void Configure(EntityTypeBuilder<AutenticacaoExternaAgencia> builder)
        {
            builder.ToTable("V_AUTENTICACAOEXTERNA_AGENCIA");
            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id).HasColumnName("IDAUTENTICACAOEXTERNA").IsRequired();
            // IsRequired makes the model treat these strings as non-null, and HasMaxLength sets
            // the column size the model reports.
            builder.Property(x => x.ClientId).HasColumnName("CLIENTID").IsRequired().HasMaxLength(100);
            builder.Property(x => x.ClientSecret).HasColumnName("CLIENTSECRET").IsRequired().HasMaxLength(100);
        }
    }
}
