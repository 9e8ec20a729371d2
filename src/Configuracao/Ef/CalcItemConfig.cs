/*
 * Maps the CalcItem entity onto the CALC_ITEM table for Entity Framework Core, giving every
 * property an explicit column name. Configure only declares metadata: once the configuration is
 * applied to a model builder, EF uses it to translate queries and saves and, if migrations are
 * generated, to shape the schema. Rows are identified by the pair of Item and Id, and money
 * values, tariffs and the rate each get their own decimal precision.
 */
using Microsoft.EntityFrameworkCore;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    public class CalcItemConfig : IEntityTypeConfiguration<CalcItem>
    {
        /// <summary>
        /// Each Property call chains column name, length, nullability and store type, so renaming a
        /// column here changes the SQL EF emits without touching the entity class.
        /// </summary>
        public void Configure(EntityTypeBuilder<CalcItem> builder)
        {
            builder.ToTable("CALC_ITEM");

            // Composite key in this order: Item first, then Id. Two rows may share an Item as long
            // as their Id differs, e.g. (5,1) and (5,2). Tracking two entities with the same pair
            // makes the context throw.
            builder.HasKey(x => new { x.Item, x.Id });

            // Properties without IsRequired, like this one, keep the nullability of their CLR
            // type, so whether the column accepts NULL depends on the entity's declaration.
            builder.Property(x => x.TipoOutrascob)
                .HasColumnName("TIPO_OUTRASCOB");
            
            // HasMaxLength(1) caps this column at a length of one. The same cap marks the other
            // one-length columns below, such as PODE_EXCLUIR and JA_CALCULADO.
            builder.Property(x => x.PeriodoDicfic)
                .HasMaxLength(1)
                .HasColumnName("PERIODO_DICFIC");
            
            builder.Property(x => x.TipoItemDicfic)
                .HasColumnName("TIPO_ITEM_DICFIC");
            
            builder.Property(x => x.AnoMes)
                .HasColumnName("ANO_MES");
            
            builder.Property(x => x.QtdeAbertura)
                .HasColumnName("QTDE_ABERTURA");
            
            // IsRequired marks the column NOT NULL in the model and in any schema generated from
            // it, so a null here is rejected when saved to a column created that way.
            builder.Property(x => x.TipoTusdTe)
                .IsRequired()
                .HasColumnName("TIPO_TUSD_TE");
            
            // decimal(15,2) holds 13 integer digits and 2 decimals, so the largest value is
            // 9999999999999.99. A value such as 10.456 is not kept with all three decimals.
            builder.Property(x => x.IcmsDiferido)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("ICMS_DIFERIDO");
            
            builder.Property(x => x.ValorItemTe)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("VALOR_ITEM_TE");
            
            builder.Property(x => x.ValorItemTusd)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("VALOR_ITEM_TUSD");
            
            // Tariffs use decimal(15,5), which gives 10 integer digits and 5 decimals, e.g.
            // 0.123456 is stored with only five decimal places.
            builder.Property(x => x.TarifaTe)
                .IsRequired()
                .HasColumnType("decimal(15,5)")
                .HasColumnName("TARIFA_TE");
            
            builder.Property(x => x.TarifaTusd)
                .IsRequired()
                .HasColumnType("decimal(15,5)")
                .HasColumnName("TARIFA_TUSD");
            
            builder.Property(x => x.PodeExcluir)
                .HasMaxLength(1)
                .IsRequired()
                .HasColumnName("PODE_EXCLUIR");
            
            builder.Property(x => x.ItemRecalculo)
                .HasMaxLength(1)
                .IsRequired()
                .HasColumnName("ITEM_RECALCULO");
            
            builder.Property(x => x.AtualizarMulta)
                .HasMaxLength(1)
                .IsRequired()
                .HasColumnName("ATUALIZAR_MULTA");
            
            builder.Property(x => x.PkUcMultas)
                .IsRequired()
                .HasColumnName("PK_UC_MULTAS");
            
            builder.Property(x => x.BasePiscofins)
                .HasMaxLength(1)
                .HasColumnName("BASE_PISCOFINS");
            
            builder.Property(x => x.TarifaRes)
                .IsRequired()
                .HasColumnType("decimal(15,5)")
                .HasColumnName("TARIFA_RES");
            
            builder.Property(x => x.ValorCofins)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("VALOR_COFINS");
            
            builder.Property(x => x.ValorPis)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("VALOR_PIS");
            
            // Unlike the other tariff columns, TARIFA_ICMS has no HasColumnType, so its store type
            // follows the property's CLR type and the provider's defaults.
            builder.Property(x => x.TarifaIcms)
                .IsRequired()
                .HasColumnName("TARIFA_ICMS");
            
            // decimal(5,2) leaves three integer digits, so the range tops out at 999.99: 18.00
            // fits while 1000 does not.
            builder.Property(x => x.AliqIcms)
                .IsRequired()
                .HasColumnType("decimal(5,2)")
                .HasColumnName("ALIQ_ICMS");
            
            builder.Property(x => x.TipoItemAlta)
                .IsRequired()
                .HasColumnName("TIPO_ITEM_ALTA");
            
            builder.Property(x => x.JaCalculado)
                .HasMaxLength(1)
                .IsRequired()
                .HasColumnName("JA_CALCULADO");
            
            // Property and column names differ here: CodigoOutrascobcons is read from and written
            // to IDOUTRASCOBCONS.
            builder.Property(x => x.CodigoOutrascobcons)
                .IsRequired()
                .HasColumnName("IDOUTRASCOBCONS");
            
            builder.Property(x => x.Origem)
                .IsRequired()
                .HasColumnName("ORIGEM");
            
            builder.Property(x => x.Acao)
                .HasMaxLength(1)
                .IsRequired()
                .HasColumnName("ACAO");
            
            builder.Property(x => x.Classificacao)
                .IsRequired()
                .HasColumnName("CLASSIFICACAO");
            
            builder.Property(x => x.TipoItem)
                .IsRequired()
                .HasColumnName("TIPO_ITEM");
            
            builder.Property(x => x.ValorIcms)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("VALOR_ICMS");
            
            builder.Property(x => x.BaseIcms)
                .HasMaxLength(1)
                .IsRequired()
                .HasColumnName("BASE_ICMS");
            
            builder.Property(x => x.ValorItem)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("VALOR_ITEM");
            
            builder.Property(x => x.TarifaAplicada)
                .IsRequired()
                .HasColumnType("decimal(15,5)")
                .HasColumnName("TARIFA_APLICADA");
            
            // Referencia is limited to 10 characters, and a longer value fails to save into a
            // column created from this model.
            builder.Property(x => x.Referencia)
                .HasMaxLength(10)
                .IsRequired()
                .HasColumnName("REFERENCIA");
            
            builder.Property(x => x.Qtde)
                .IsRequired()
                .HasColumnType("decimal(15,2)")
                .HasColumnName("QTDE");
            
            // Item and Id form the key declared at the top. Configuring them again here adds their
            // column names, and key properties are required regardless.
            builder.Property(x => x.Item)
                .IsRequired()
                .HasColumnName("ITEM");
            
            // Id is the second key part and lives in SEQUENCIA, so queries on Id become filters on
            // that column.
            builder.Property(x => x.Id)
                .IsRequired()
                .HasColumnName("SEQUENCIA");
        }
    }    
}
