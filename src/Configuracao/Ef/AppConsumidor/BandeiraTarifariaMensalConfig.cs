using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Repositorio.Configuracao.Ef.AppConsumidor
{
    /// <summary>
    /// Reads the monthly tariff flag from FECHAMENTO_FATURAMENTO, one row per month: ANO_MES is
    /// the key.
    /// </summary>
    public class BandeiraTarifariaMensalConfig : IEntityTypeConfiguration<BandeiraTarifariaMensal>
    {
        public void Configure(EntityTypeBuilder<BandeiraTarifariaMensal> builder)
        {
            builder.ToTable("FECHAMENTO_FATURAMENTO");
            builder.HasKey(x => x.AnoMes);
            builder.Property(x => x.BandeiraPatamar).HasColumnName("BANDEIRA_PATAMAR").IsRequired();
            builder.Property(x => x.Bandeira).HasColumnName("BANDEIRA").IsRequired();
            // ANO_MES, BANDEIRA and BANDEIRA_PATAMAR are all required.
            builder.Property(x => x.AnoMes).HasColumnName("ANO_MES").IsRequired();
        }
    }
}
