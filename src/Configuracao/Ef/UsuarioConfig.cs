/*
 * Maps the Usuario entity from Dominio.Usuarios onto AV_USUARIOS. Each property gets an explicit
 * column name and, for text, a maximum size that migrations and the generated schema use.
 */
using Dominio.Usuarios;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class UsuarioConfig : IEntityTypeConfiguration<Usuario>
    {
        public void Configure(EntityTypeBuilder<Usuario> builder)
        {
            builder.ToTable("AV_USUARIOS");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("ID").IsRequired();
            builder.Property(x => x.Nome).HasColumnName("NOME").HasMaxLength(255).IsRequired();
            builder.Property(x => x.Email).HasColumnName("EMAIL").HasMaxLength(255).IsRequired();
            builder.Property(x => x.TipoInscricao).HasColumnName("TIPO_INSCRICAO").IsRequired();
            builder.Property(x => x.Inscricao).HasColumnName("INSCRICAO").HasMaxLength(18).IsRequired();
            builder.Property(x => x.DataNascimento).HasColumnName("DATA_NASCIMENTO").IsRequired();
            builder.Property(x => x.Senha).HasColumnName("SENHA").HasMaxLength(255).IsRequired();
            // The two token columns are the only ones here without IsRequired, so their
            // nullability follows the CLR property types. Every other column is NOT NULL.
            builder.Property(x => x.TokenVerificacaoEmail).HasColumnName("TOKEN_VERIFICACAO_EMAIL").HasMaxLength(1000);            
            builder.Property(x => x.TokenRedefinicaoSenha).HasColumnName("TOKEN_REDEFINICAO_SENHA").HasMaxLength(1000);            
            // EmailVerificado and AceitePoliticaPrivacidade are one-character columns, so their
            // stored flags must fit a single character. Ativo has no length limit and takes its
            // column type from the property type.
            builder.Property(x => x.EmailVerificado).HasColumnName("EMAIL_VERIFICADO").HasMaxLength(1).IsRequired();
            builder.Property(x => x.AceitePoliticaPrivacidade).HasColumnName("ACEITE_POLITICA_PRIVACIDADE").HasMaxLength(1).IsRequired();
            builder.Property(x => x.Ativo).HasColumnName("ATIVO").IsRequired();
            builder.Property(x => x.DataCadastro).HasColumnName("DATA_CADASTRO").IsRequired();
        }
    }
}
