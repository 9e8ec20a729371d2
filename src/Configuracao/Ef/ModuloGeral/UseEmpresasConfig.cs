/*
 * Maps UseEmpresas to USE_EMPRESAS, giving every property an explicit column name and bounding
 * text lengths. Identity, tenant, names, city, tax regime and the accounting and tax flags are
 * required. Contact, address and registration fields are optional, as are the special-regime and
 * the two plan ids. The city navigation is kept out of the model.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.ModuloGeral
{
    public class UseEmpresasConfig : IEntityTypeConfiguration<UseEmpresas>
    {
        public void Configure(EntityTypeBuilder<UseEmpresas> builder)
        {
            builder.ToTable("USE_EMPRESAS");
            // The key is IDEMPRESA alone; IDEMPRESATENANT is required but not part of it, so the
            // model treats IDEMPRESA as unique across tenants.
            builder.HasKey(x => x.Id);
            builder.Property(x => x.CodigoEmpresaTenant).HasColumnName("IDEMPRESATENANT").IsRequired();
            builder.Property(x => x.Id).HasColumnName("IDEMPRESA").IsRequired();
            // These lengths shape the column types in a generated schema; EF Core does not check
            // them when saving.
            builder.Property(x => x.Nome).HasColumnName("NOMEFANTASIA").HasMaxLength(100).IsRequired();
            builder.Property(x => x.RazaoSocial).HasColumnName("RAZAOSOCIAL").HasMaxLength(100).IsRequired();
            builder.Property(x => x.Apelido).HasColumnName("APELIDO").HasMaxLength(100).IsRequired();
            builder.Property(x => x.Email).HasColumnName("EMAIL").HasMaxLength(100);
            // Fourteen characters holds an unformatted CNPJ of 14 digits or a CPF of 11; a CNPJ
            // written with its dots, slash and hyphen would not fit.
            builder.Property(x => x.Inscricao).HasColumnName("CNPJCPF").HasMaxLength(14);
            builder.Property(x => x.Endereco).HasColumnName("ENDERECO").HasMaxLength(100);
            builder.Property(x => x.NumeroEnd).HasColumnName("NUMENDERECO").HasMaxLength(100);
            builder.Property(x => x.Bairro).HasColumnName("BAIRRO").HasMaxLength(100);
            // Eight characters fits an unformatted CEP; the hyphenated form needs nine.
            builder.Property(x => x.Cep).HasColumnName("CEP").HasMaxLength(8);
            builder.Property(x => x.ComplEndereco).HasColumnName("COMPLENDERECO").HasMaxLength(100);
            builder.Property(x => x.DddFone).HasColumnName("DDDFONE").HasMaxLength(3);
            builder.Property(x => x.Fone).HasColumnName("FONE").HasMaxLength(14);
            builder.Property(x => x.DddFax).HasColumnName("DDDFAX").HasMaxLength(3);
            builder.Property(x => x.Fax).HasColumnName("FAX").HasMaxLength(14);
            builder.Property(x => x.CodigoCidade).HasColumnName("IDCIDADE").IsRequired();
            builder.Property(x => x.InscEstadual).HasColumnName("IE").HasMaxLength(100);
            builder.Property(x => x.InscMunicipal).HasColumnName("IM").HasMaxLength(100);
            builder.Property(x => x.Ativo).HasColumnName("ATIVO").IsRequired();
            builder.Property(x => x.RegimeTributario).HasColumnName("REGIMETRIB").IsRequired();
            builder.Property(x => x.ContribIcms).HasColumnName("CONTRIBICMS").IsRequired();
            builder.Property(x => x.ContribIpi).HasColumnName("CONTRIBIPI").IsRequired();
            builder.Property(x => x.UsaCtb).HasColumnName("USACTB").IsRequired();
            builder.Property(x => x.UsaCdc).HasColumnName("USACDC").IsRequired();
            builder.Property(x => x.CodigoRegimeEspTrib).HasColumnName("IDREGIMEESPTRIB");
            builder.Property(x => x.CodigoPlanoConta).HasColumnName("IDPLANOCONTA");
            builder.Property(x => x.CodigoPlanoCdc).HasColumnName("IDPLANOCDC");
            builder.Property(x => x.RegimeIncidenciaPisCofins).HasColumnName("REGIMEINCIDENCIAPISCOFINS").IsRequired();

            // EF does not load or track UseCidades; the company's city is carried only as the
            // CodigoCidade value.
            builder.Ignore(x => x.UseCidades);
        }
    }
}
