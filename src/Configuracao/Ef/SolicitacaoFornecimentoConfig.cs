/*
 * Maps the SolicitacaoFornecimento entity onto CRM_SOLICITACAO_FORNEC. Each property gets an
 * explicit column name, most get a NOT NULL requirement, and text columns get a size limit. Entity
 * Framework Core runs Configure once while building the model, and migrations and generated SQL
 * take column names and sizes from here, so a renamed property keeps its stored column.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class SolicitacaoFornecimentoConfig : IEntityTypeConfiguration<SolicitacaoFornecimento>
    {
        public void Configure(EntityTypeBuilder<SolicitacaoFornecimento> builder)
        {
            builder.ToTable("CRM_SOLICITACAO_FORNEC");
            builder.HasKey(x => x.Id);

            // The key column here is IDSEQUENCIA, while CRM_UC_ADD uses IDSEQUENCIAL, so each
            // mapping must keep its own table's spelling when lines are copied between these
            // classes.
            builder.Property(x => x.Id).HasColumnName("IDSEQUENCIA").IsRequired();
            builder.Property(x => x.CodigoConsumidor).HasColumnName("IDCONSUMIDOR").IsRequired();
            builder.Property(x => x.Nome).HasColumnName("NOME").HasMaxLength(255).IsRequired();
            builder.Property(x => x.Inscricao).HasColumnName("INSCRICAO").HasMaxLength(18).IsRequired();
            builder.Property(x => x.Email).HasColumnName("EMAIL").HasMaxLength(255).IsRequired();
            builder.Property(x => x.FoneCelular).HasColumnName("FONE_CELULAR").HasMaxLength(12).IsRequired();
            builder.Property(x => x.Fone).HasColumnName("FONE").HasMaxLength(12).IsRequired();
            // FaturaEmail gets a one-character column, as do PossuiComprovacaoCarga, EstadoCivil
            // and Sexo below, so any flag or code stored there must fit in a single character.
            builder.Property(x => x.FaturaEmail).HasColumnName("FATURA_EMAIL").HasMaxLength(1).IsRequired();
            builder.Property(x => x.AreaConstruida).HasColumnName("AREA_CONSTRUIDA").IsRequired();
            builder.Property(x => x.CodigoClasse).HasColumnName("IDCLASSE").IsRequired();
            builder.Property(x => x.CodigoSubclasse).HasColumnName("IDSUBCLASSE").IsRequired();
            builder.Property(x => x.NumeroProdutorRural).HasColumnName("NUMERO_PRODUTOR_RURAL").HasMaxLength(20).IsRequired();
            builder.Property(x => x.NumeroProdutorRuralValidade).HasColumnName("NUMERO_PRODUTOR_RURAL_VALIDADE").IsRequired();
            // CodigoNis, TipoBeneficio and CpfBeneficiario are the only properties here without
            // IsRequired, so whether their columns accept NULL follows the nullability of their
            // CLR types by EF Core convention.
            builder.Property(x => x.CodigoNis).HasColumnName("IDNIS").HasMaxLength(11);
            builder.Property(x => x.TipoBeneficio).HasColumnName("TIPO_BENEFICIO");
            builder.Property(x => x.CpfBeneficiario).HasColumnName("CPF_BENEFICIARIO").HasMaxLength(11);
            // NomeBeneficiario stays required even though the other beneficiary fields may be
            // optional, so a row without a beneficiary still needs a non-null value here.
            builder.Property(x => x.NomeBeneficiario).HasColumnName("NOME_BENEFICIARIO").HasMaxLength(60).IsRequired();
            builder.Property(x => x.CodigoDomicilio).HasColumnName("CODIGODOMICILIO").HasMaxLength(11).IsRequired();
            builder.Property(x => x.DiaVencimento).HasColumnName("DIA_VENCIMENTO").IsRequired();
            builder.Property(x => x.CodigoRegiao).HasColumnName("IDREGIAO").IsRequired();
            builder.Property(x => x.CodigoBairro).HasColumnName("IDBAIRRO").IsRequired();
            builder.Property(x => x.CodigoRua).HasColumnName("IDRUA").IsRequired();
            builder.Property(x => x.NumeroEndereco).HasColumnName("NUMERO_ENDERECO").IsRequired();
            builder.Property(x => x.ComplementoEndereco).HasColumnName("COMPLEMENTO_ENDERECO").HasMaxLength(60).IsRequired();
            builder.Property(x => x.Cep).HasColumnName("CEP").HasMaxLength(8).IsRequired();
            builder.Property(x => x.CoordenadasLat).HasColumnName("COORDENADAS_LAT").IsRequired();
            builder.Property(x => x.CoordenadasLong).HasColumnName("COORDENADAS_LONG").IsRequired();
            builder.Property(x => x.CodigoAtendimento).HasColumnName("IDATENDIMENTO").IsRequired();
            builder.Property(x => x.CodigoProcesso).HasColumnName("IDPROCESSO").IsRequired();
            // Status has no length limit in this mapping, unlike the two-character STATUS column
            // for CRM_UC_ADD, so its column size comes from the provider's default for the
            // property type.
            builder.Property(x => x.Status).HasColumnName("STATUS").IsRequired();
            builder.Property(x => x.DataHora).HasColumnName("DATA_HORA").IsRequired();
            builder.Property(x => x.UsuarioAnalise).HasColumnName("USUARIO_ANALISE").HasMaxLength(20).IsRequired();
            builder.Property(x => x.PossuiComprovacaoCarga).HasColumnName("POSSUI_COMPROVACAO_CARGA").HasMaxLength(1).IsRequired();
            builder.Property(x => x.EstadoCivil).HasColumnName("ESTADO_CIVIL").HasMaxLength(1).IsRequired();
            builder.Property(x => x.Sexo).HasColumnName("SEXO").HasMaxLength(1).IsRequired();
            builder.Property(x => x.Nacionalidade).HasColumnName("NACIONALIDADE").HasMaxLength(3).IsRequired();
        }
    }
}
