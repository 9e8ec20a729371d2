/*
 * Maps the SimulacaoFaturamentoTmp entity onto the SIMULACAO_FATURAMENTO_TMP table for Entity
 * Framework Core. Configure sets the table, makes Id the primary key, and gives each listed
 * property an explicit upper-case column name and a NOT NULL requirement. The properties fall into
 * groups: consumption readings, percentages, contracted limits and quantities, short flags, and
 * identifying codes. The mapping holds no state or logic, so renaming a column string here changes
 * the SQL EF emits and must match the real table.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef
{
    /// <summary>
    /// Entity configuration class that EF Core picks up when it is applied to the model builder.
    /// </summary>
    public class SimulacaoFaturamentoTmpConfig : IEntityTypeConfiguration<SimulacaoFaturamentoTmp>
    {
        /// <summary>
        /// EF Core calls this while building the model; each chained call only adds metadata, so
        /// the order of the Property blocks has no effect on the result.
        /// </summary>
        public void Configure(EntityTypeBuilder<SimulacaoFaturamentoTmp> builder)
        {
            // The table name is given explicitly because it differs from the entity class name EF
            // would otherwise use.
            builder.ToTable("SIMULACAO_FATURAMENTO_TMP");

            // One row per Id, so two simulations sharing the same Id collide on insert; the key's
            // column name IDUC is set at the end of this method.
            builder.HasKey(x => x.Id);

            // The ConsumoSaz group follows. IsRequired makes each column NOT NULL in any schema EF
            // generates, and EF treats the property as non-nullable when reading rows.
            builder.Property(x => x.ConsumoSazDmcrReservado)
                .HasColumnName("CONSUMOSAZDMCRRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoSazUferReservado)
                .HasColumnName("CONSUMOSAZUFERRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKwReservado)
                .HasColumnName("CONSUMOSAZKWRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKwhReservado)
                .HasColumnName("CONSUMOSAZKWHRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoSazDmcrFp)
                .HasColumnName("CONSUMOSAZDMCRFP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazDmcrNp)
                .HasColumnName("CONSUMOSAZDMCRNP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazUferFp)
                .HasColumnName("CONSUMOSAZUFERFP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazUferNp)
                .HasColumnName("CONSUMOSAZUFERNP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKvarh)
                .HasColumnName("CONSUMOSAZKVARH")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKwFp)
                .HasColumnName("CONSUMOSAZKWFP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKwhFp)
                .HasColumnName("CONSUMOSAZKWHFP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKwNp)
                .HasColumnName("CONSUMOSAZKWNP")
                .IsRequired();

            builder.Property(x => x.ConsumoSazKwhNp)
                .HasColumnName("CONSUMOSAZKWHNP")
                .IsRequired();

            // The ConsumoConv group mirrors the Saz set but has single Dmcr, Ufer, Kw and Kwh
            // columns where Saz splits them into Fp and Np variants.
            builder.Property(x => x.ConsumoConvDmcrReservado)
                .HasColumnName("CONSUMOCONVDMCRRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoConvUferReservado)
                .HasColumnName("CONSUMOCONVUFERRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoConvKwReservado)
                .HasColumnName("CONSUMOCONVKWRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoConvKwhReservado)
                .HasColumnName("CONSUMOCONVKWHRESERVADO")
                .IsRequired();

            builder.Property(x => x.ConsumoConvDmcr)
                .HasColumnName("CONSUMOCONVDMCR")
                .IsRequired();

            builder.Property(x => x.ConsumoConvUfer)
                .HasColumnName("CONSUMOCONVUFER")
                .IsRequired();

            builder.Property(x => x.ConsumoConvKvarh)
                .HasColumnName("CONSUMOCONVKVARH")
                .IsRequired();

            builder.Property(x => x.ConsumoConvKw)
                .HasColumnName("CONSUMOCONVKW")
                .IsRequired();

            builder.Property(x => x.ConsumoConvKwh)
                .HasColumnName("CONSUMOCONVKWH")
                .IsRequired();

            // decimal(5,2) allows five digits, two of them after the point, so the largest
            // storable magnitude is 999.99; a value such as 1000.00 does not fit.
            builder.Property(x => x.PercentualBrancaIrrigacao)
                .HasColumnName("PERCENTUALBRANCAIRRIGACAO")
                .HasColumnType("decimal(5,2)")
                .IsRequired();

            builder.Property(x => x.PercentualBrancaFp)
                .HasColumnName("PERCENTUALBRANCAFP")
                .HasColumnType("decimal(5,2)")
                .IsRequired();

            builder.Property(x => x.PercentualBrancaInt)
                .HasColumnName("PERCENTUALBRANCAINT")
                .HasColumnType("decimal(5,2)")
                .IsRequired();

            builder.Property(x => x.PercentualBrancaNp)
                .HasColumnName("PERCENTUALBRANCANP")
                .HasColumnType("decimal(5,2)")
                .IsRequired();

            // ConsumoBranca columns carry no explicit column type, unlike the PercentualBranca
            // ones above, so the provider's default mapping for the property type applies.
            builder.Property(x => x.ConsumoBrancaReativo)
                .HasColumnName("CONSUMOBRANCAREATIVO")
                .IsRequired();

            builder.Property(x => x.ConsumoBrancaIrrigacao)
                .HasColumnName("CONSUMOBRANCAIRRIGACAO")
                .IsRequired();

            builder.Property(x => x.ConsumoBrancaFp)
                .HasColumnName("CONSUMOBRANCAFP")
                .IsRequired();

            builder.Property(x => x.ConsumoBrancaInt)
                .HasColumnName("CONSUMOBRANCAINT")
                .IsRequired();

            builder.Property(x => x.ConsumoBrancaNp)
                .HasColumnName("CONSUMOBRANCANP")
                .IsRequired();

            builder.Property(x => x.ConsumoBrancaKwh)
                .HasColumnName("CONSUMOBRANCAKWH")
                .IsRequired();

            // The Bt group has only irrigation, reactive and kWh columns, fewer than the Branca
            // group.
            builder.Property(x => x.ConsumoBtIrrigacao)
                .HasColumnName("CONSUMOBTIRRIGACAO")
                .IsRequired();

            builder.Property(x => x.ConsumoBtReativo)
                .HasColumnName("CONSUMOBTREATIVO")
                .IsRequired();

            builder.Property(x => x.ConsumoBtKwh)
                .HasColumnName("CONSUMOBTKWH")
                .IsRequired();

            // Each limit and quantity pair is split into Fp and Np columns, matching the naming
            // used for the Saz consumption columns.
            builder.Property(x => x.LimiteContratadaFp)
                .HasColumnName("LIMITECONTRATADAFP")
                .IsRequired();

            builder.Property(x => x.QtdeContratadaFp)
                .HasColumnName("QTDECONTRATADAFP")
                .IsRequired();

            builder.Property(x => x.LimiteContratadaNp)
                .HasColumnName("LIMITECONTRATADANP")
                .IsRequired();

            builder.Property(x => x.QtdeContratadaNp)
                .HasColumnName("QTDECONTRATADANP")
                .IsRequired();

            // HasMaxLength(1) caps the stored value at one character; a longer string fails at the
            // database, not in EF.
            builder.Property(x => x.Tributado)
                .HasColumnName("TRIBUTADO")
                .HasMaxLength(1)
                .IsRequired();

            builder.Property(x => x.Fase)
                .HasColumnName("FASE")
                .HasMaxLength(1)
                .IsRequired();

            // Unlike the one-character flags around it, Modalidade has no length limit, so the
            // provider default applies.
            builder.Property(x => x.Modalidade)
                .HasColumnName("MODALIDADE")
                .IsRequired();

            builder.Property(x => x.PerdaTrans)
                .HasColumnName("PERDA_TRANS")
                .HasMaxLength(1)
                .IsRequired();

            builder.Property(x => x.LeituraSazonal)
                .HasColumnName("LEITURA_SAZONAL")
                .HasMaxLength(1)
                .IsRequired();

            builder.Property(x => x.EnergiaIrrigacao)
                .HasColumnName("ENERGIA_IRRIGACAO")
                .IsRequired();

            builder.Property(x => x.CobrarQh)
                .HasColumnName("COBRAR_QH")
                .HasMaxLength(1)
                .IsRequired();

            builder.Property(x => x.TipoMedQh)
                .HasColumnName("TIPO_MED_QH")
                .HasMaxLength(1)
                .IsRequired();

            builder.Property(x => x.QtdeFamiliasTsee)
                .HasColumnName("QTDE_FAMILIAS_TSEE")
                .IsRequired();

            builder.Property(x => x.TipoBeneficioTsee)
                .HasColumnName("TIPO_BENEFICIO_TSEE")
                .IsRequired();

            // CodigoTarifa maps to IDTARIFA, one of several properties whose column name does not
            // follow the property name; it is limited to three characters.
            builder.Property(x => x.CodigoTarifa)
                .HasColumnName("IDTARIFA")
                .HasMaxLength(3)
                .IsRequired();

            builder.Property(x => x.CodigoSubclasse)
                .HasColumnName("IDSUBCLASSE")
                .IsRequired();

            builder.Property(x => x.CodigoClasse)
                .HasColumnName("IDCLASSE")
                .IsRequired();

            builder.Property(x => x.DataLeitura)
                .HasColumnName("DATA_LEITURA")
                .IsRequired();

            builder.Property(x => x.Grupo)
                .HasColumnName("GRUPO")
                .HasMaxLength(1)
                .IsRequired();

            builder.Property(x => x.Competencia)
                .HasColumnName("COMPETENCIA")
                .IsRequired();

            builder.Property(x => x.CodigoConsumidor)
                .HasColumnName("IDCONSUMIDOR")
                .IsRequired();

            // Id is the key declared earlier; this block only gives that key column the name IDUC.
            builder.Property(x => x.Id)
                .HasColumnName("IDUC")
                .IsRequired();
        }
    }
}
