/*
 * Builds the Entity Framework Core model for the application database. ContextoBanco extends the
 * base Contexto, and its ModelCreating override applies one configuration object per mapped
 * entity. These cover general-module tables, users, chatbot records, voltage levels, and the
 * consumer-app calendars, requests and tariff flags. The repositories in this document receive
 * this context as Contexto and query or save the entity sets these configurations define, so an
 * entity whose configuration is not applied here has no mapping in the model.
 */
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Contextos;


using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.AppConsumidor.Solicitacoes;
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Dominio.ChatBot;
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Repositorio.Configuracao.Ef;
using Repositorio.Configuracao.Ef.AppConsumidor;
using Repositorio.Configuracao.Ef.ModuloGeral;
using Dominio.Atendimentos;
using Dominio.Atendimentos.NiveisDeTensao;

namespace Repositorio
{
    /// <summary>
    /// Concrete database context; the repositories below take it through its Contexto base type.
    /// </summary>
    public class ContextoBanco : Contexto
    {
        /// <summary>
        /// Accepts options typed for Contexto rather than ContextoBanco and passes them unchanged
        /// to the base constructor, so registration must supply DbContextOptions&lt;Contexto&gt;.
        /// </summary>
        public ContextoBanco(DbContextOptions<Contexto> contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Registers each entity's mapping by applying its IEntityTypeConfiguration; a newly mapped
        /// entity needs its configuration added to this list.
        /// </summary>
        public override void ModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfiguration(new UseUfConfig());
            modelBuilder.ApplyConfiguration(new UseCidadesConfig());
            modelBuilder.ApplyConfiguration(new UseEmpresasConfig());
            modelBuilder.ApplyConfiguration(new CrmLogsImpressaoConfig());
            modelBuilder.ApplyConfiguration(new Crm2ViaConfig());
            modelBuilder.ApplyConfiguration(new SolfornecEmailAddConfig());
            modelBuilder.ApplyConfiguration(new SolfornecEquipamentosConfig());
            modelBuilder.ApplyConfiguration(new ItensConfig());
            modelBuilder.ApplyConfiguration(new CalcItemConfig());
            modelBuilder.ApplyConfiguration(new SimulacaoFaturamentoTmpConfig());
            modelBuilder.ApplyConfiguration(new SolicitacaoFornecimentoConfig());
            modelBuilder.ApplyConfiguration(new TarifasIlpParamConfig());
            modelBuilder.ApplyConfiguration(new ParamCrmConfig());
            modelBuilder.ApplyConfiguration(new AutenticacaoExternaAgenciaConfig());
            modelBuilder.ApplyConfiguration(new UseSistemasConfig());
            modelBuilder.ApplyConfiguration(new CrmNivelDeTensaoConfig());
            modelBuilder.ApplyConfiguration(new UcConfig());
            modelBuilder.ApplyConfiguration(new ConsumidorConfig());
            modelBuilder.ApplyConfiguration(new UsuarioConfig());
            modelBuilder.ApplyConfiguration(new UcMicrogeracaoConfig());
            modelBuilder.ApplyConfiguration(new AtendChatBotConfig());


            modelBuilder.ApplyConfiguration(new CalendarioLeituraMensalConfig()); //APP
            modelBuilder.ApplyConfiguration(new SolicitacoesManUcConfig());
            modelBuilder.ApplyConfiguration(new SolicitacoesConfig()); //APP
            modelBuilder.ApplyConfiguration(new BandeiraTarifariaMensalConfig());

            // These mappings back the entities whose repositories, RepLogConexao and RepCrmUcAdd,
            // assign their own ids.
            modelBuilder.ApplyConfiguration(new LogConexaoConfig());
            modelBuilder.ApplyConfiguration(new CrmUcAddConfig());
            modelBuilder.ApplyConfiguration(new ProcessoConfig());
            modelBuilder.ApplyConfiguration(new ContratoAdesaoImpressaoConfig());
        }
    }
}
