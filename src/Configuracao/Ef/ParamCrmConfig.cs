/*
 * Maps the ParamCrm entity onto the PARAM_CRM table for Entity Framework Core by giving each
 * property an explicit column name, a maximum length and a NOT NULL rule. When this configuration
 * is registered with the model builder, EF Core calls Configure while it builds the model and
 * caches the result. A change here therefore alters the SQL that EF generates and any migration
 * produced from the model, not behaviour on each request.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    /// <summary>
    /// Stateless: Configure is its only member, and it only records metadata on the builder it
    /// receives.
    /// </summary>
    public class ParamCrmConfig : IEntityTypeConfiguration<ParamCrm>
    {
        public void Configure(EntityTypeBuilder<ParamCrm> builder)
        {
            // No schema is given, so the table resolves in the provider's or connection's default
            // schema.
            builder.ToTable("PARAM_CRM");
            // The key property is mapped to IDPARAM further down. The order of these builder calls
            // does not matter, because EF only reads the collected metadata once the model is
            // finalised.
            builder.HasKey(x => x.Id);

            // Message bodies allow 2000 characters and titles allow 500. EF Core does not check
            // lengths on save, so a longer value fails in the database rather than in the
            // application.
            builder.Property(x => x.CorpoMsgFaltaEnergiaAv).HasColumnName("CORPO_MSG_FALTA_ENERGIA_AV").HasMaxLength(2000).IsRequired();

            builder.Property(x => x.TituloMsgFaltaEnergiaAv).HasColumnName("TITULO_MSG_FALTA_ENERGIA_AV").HasMaxLength(500).IsRequired();

            // Exibir* and Usa* properties map to one-character columns. IsRequired makes each
            // column NOT NULL, so a row whose flag is null fails when it is saved.
            builder.Property(x => x.ExibirMsgFaltaEnergiaAv).HasColumnName("EXIBIR_MSG_FALTA_ENERGIA_AV").HasMaxLength(1).IsRequired();

            // The three page and logo URL columns allow 1000 characters, far more than the 80
            // allowed for the social and sign-up URLs at the end.
            builder.Property(x => x.UrlEntendaSuaContaAv).HasColumnName("URL_ENTENDA_SUA_CONTA_AV").HasMaxLength(1000).IsRequired();

            builder.Property(x => x.UrlPoliticaPrivacidadeAv).HasColumnName("URL_POLITICA_PRIVACIDADE_AV").HasMaxLength(1000).IsRequired();

            builder.Property(x => x.UrlLogotipoAv).HasColumnName("URL_LOGOTIPO_AV").HasMaxLength(1000).IsRequired();

            // Each Usa* column from here to USA_SEGUNDA_VIA_RAPIDA_AV repeats the same
            // one-character, required pattern. A new flag only needs another line of this shape
            // and a matching migration.
            builder.Property(x => x.UsaInformarFaltaEnergiaAv).HasColumnName("USA_INFORMAR_FALTA_ENERGIA_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaReparoIluminacaoPubAv).HasColumnName("USA_REPARO_ILUMINACAO_PUB_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaAfericaoMedidorAv).HasColumnName("USA_AFERICAO_MEDIDOR_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaSolfornecAv).HasColumnName("USA_SOLFORNEC_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaDenunciaIrregAv).HasColumnName("USA_DENUNCIA_IRREG_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaDesligamentoUnidadeAv).HasColumnName("USA_DESLIGAMENTO_UNIDADE_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaRemocaoPosteAv).HasColumnName("USA_REMOCAO_POSTE_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaNiveisTensaoAv).HasColumnName("USA_NIVEIS_TENSAO_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaInformarAutoleituraAv).HasColumnName("USA_INFORMAR_AUTOLEITURA_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaCopiaGravacaoAv).HasColumnName("USA_COPIA_GRAVACAO_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaEncerramentoContratoAv).HasColumnName("USA_ENCERRAMENTO_CONTRATO_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaOutrosAv).HasColumnName("USA_OUTROS_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaDanosEletricosAv).HasColumnName("USA_DANOS_ELETRICOS_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.UsaSegundaViaRapidaAv).HasColumnName("USA_SEGUNDA_VIA_RAPIDA_AV").HasMaxLength(1).IsRequired();





            // Id maps to IDPARAM and is required. As the key set above, it identifies the single
            // row that EF loads or updates.
            builder.Property(x => x.Id).HasColumnName("IDPARAM").IsRequired();

            // Each Cor column holds a colour in hexadecimal form, such as #1A5FB4: seven characters.
            builder.Property(x => x.CorContrasteAv).HasColumnName("COR_CONTRASTE_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorPrimeiraAv).HasColumnName("COR_PRIMEIRA_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorSegunda1Av).HasColumnName("COR_SEGUNDA_1_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorSegunda2Av).HasColumnName("COR_SEGUNDA_2_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorTerceiraAv).HasColumnName("COR_TERCEIRA_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorInformacaoAv).HasColumnName("COR_INFORMACAO_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorTextoAv).HasColumnName("COR_TEXTO_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorTexto2Av).HasColumnName("COR_TEXTO2_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorAvisoAv).HasColumnName("COR_AVISO_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.CorErroAv).HasColumnName("COR_ERRO_AV").HasMaxLength(7).IsRequired();

            builder.Property(x => x.ExibirMsgRemocaoPostesAv).HasColumnName("EXIBIR_MSG_REMOCAO_POSTES_AV").HasMaxLength(1).IsRequired();

            builder.Property(x => x.TituloMsgRemocaoPostesAv).HasColumnName("TITULO_MSG_REMOCAO_POSTES_AV").HasMaxLength(500).IsRequired();

            builder.Property(x => x.CorpoMsgRemocaoPostesAv).HasColumnName("CORPO_MSG_REMOCAO_POSTES_AV").HasMaxLength(2000).IsRequired();

            // Social-network and sign-up URLs are capped at 80 characters. A full profile link
            // longer than that fails on save.
            builder.Property(x => x.UrlTwitter).HasColumnName("URL_TWITTER").HasMaxLength(80).IsRequired();

            builder.Property(x => x.UrlInstagram).HasColumnName("URL_INSTAGRAM").HasMaxLength(80).IsRequired();

            builder.Property(x => x.UrlFacebook).HasColumnName("URL_FACEBOOK").HasMaxLength(80).IsRequired();

            builder.Property(x => x.UrlLinkedin).HasColumnName("URL_LINKEDIN").HasMaxLength(80).IsRequired();

            builder.Property(x => x.UrlCadastro).HasColumnName("URL_CADASTRO").HasMaxLength(80).IsRequired();

        }
    }
}
