/*
 * Reads company details together with CRM parameter flags, colour settings and a logo URL.
 * BuscaInformacoesEmpresa runs a raw SQL query through MultiBancoRepositorioBase.SqlQuery on the
 * stored context and maps the row onto RetInformacoesEmpresaDTO. The other operations of this
 * repository come from RepCon.
 */
using Dominio.ModuloGeral;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepParamCrm : RepCon<ParamCrm>, IRepParamCrm
    {
        private readonly Contexto _contexto;
        /// <summary>
        /// Keeps its own reference to the context because the raw query is run against it directly.
        /// </summary>
        public RepParamCrm(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }


        /// <summary>
        /// Returns one DTO combining the company with idempresa 1, its city and the parameter
        /// tables; First throws InvalidOperationException when the query yields no row, for
        /// instance if that company row is absent.
        /// </summary>
        public RetInformacoesEmpresaDTO BuscaInformacoesEmpresa()
        {
            // Columns are aliased so that raw names such as Numero_End or USA_TROCA_TITULARIDADE
            // come back as NumeroEnd or UsaTrocaTitularidade for mapping onto the DTO. The LEFT
            // JOIN keeps the company row when no city matches, leaving CidadeNome and Uf null. The
            // CROSS JOINs pair that row with every row of PARAM_CRM and PARAM_COM_OUTROS, so with
            // exactly one row in each table the query yields exactly one result.
            var query = @"SELECT empresas.Nome as Nome,
                                             empresas.Inscricao as Inscricao,
                                             empresas.Cep as Cep,
                                             empresas.Bairro as Bairro,
                                             empresas.Endereco as Endereco,
                                             cidades.Nome AS CidadeNome,
                                             cidades.uf AS Uf,
                                             empresas.Numero_End as NumeroEnd,
                                             param_crm.USA_AFERICAO_MEDIDOR_AV as UsaAfericaoMedidor, 
                                             param_crm.USA_COPIA_GRAVACAO_AV as UsaCopiaGravacao,
                                             param_crm.USA_DANOS_ELETRICOS_AV as UsaDanosEletricos, 
                                             param_crm.USA_DENUNCIA_IRREG_AV as UsaDenunciaIrreg, 
                                             param_crm.USA_DESLIGAMENTO_UNIDADE_AV as UsaDesligamentoUnidade, 
                                             param_crm.USA_INFORMAR_AUTOLEITURA_AV as UsaInformarAutoleitura, 
                                             param_crm.USA_INFORMAR_FALTA_ENERGIA_AV as UsaInformarFaltaEnergia, 
                                             param_crm.USA_NIVEIS_TENSAO_AV as UsaNiveisTensao, 
                                             param_crm.USA_OUTROS_AV as UsaOutros, 
                                             param_crm.USA_REMOCAO_POSTE_AV as UsaRemocaoPoste,
                                             param_crm.USA_REPARO_ILUMINACAO_PUB_AV as UsaReparoIluminacaoPub,
                                             param_crm.USA_ENCERRAMENTO_CONTRATO_AV as UsaEncerramentoContratual,
                                             param_crm.USA_SOLFORNEC_AV as UsaSolfornec,
                                             param_crm.USA_SEGUNDA_VIA_RAPIDA_AV as UsaSegundaViaRapida,
                                             param_crm.USA_DENUNCIA_IRREG_AV_LOGIN as UsaDenunciaIrregAvLogin,
                                             param_crm.USA_DESLIGAMENTO_AV_LOGIN as UsaDesligamentoAvLogin,
                                             param_crm.USA_FALTA_ENERGIA_AV_LOGIN as UsaFaltaEnergiaAvLogin,
                                             param_crm.COR_AVISO_AV as CorAvisoAv,
                                             param_crm.COR_CONTRASTE_AV as CorContrasteAv,
                                             param_crm.COR_ERRO_AV as CorErroAv,
                                             param_crm.COR_INFORMACAO_AV as CorInformacaoAv,
                                             param_crm.COR_PRIMEIRA_AV as CorPrimeiraAv,
                                             param_crm.COR_SEGUNDA_1_AV as CorSegunda1Av,
                                             param_crm.COR_SEGUNDA_2_AV as CorSegunda2Av,
                                             param_crm.COR_TERCEIRA_AV as CorTerceiraAv,
                                             param_crm.COR_TEXTO_AV as CorTextoAv,
                                             param_crm.COR_TEXTO2_AV as CorTexto2Av,
                                             param_crm.URL_LOGOTIPO_AV as UrlLogotipoAv,
                                             param_com_outros.USA_DIGITO_UC as UsaDigitoUc,
                                             param_crm.USA_EXTRATO_LEITURAS_GD_AV as UsaExtratoLeituraGdAv,
                                             param_crm.USA_TROCA_TITULARIDADE as UsaTrocaTitularidade
                                        FROM empresas
                                        LEFT JOIN cidades ON cidades.idcidade = empresas.idCidade
                                       CROSS JOIN PARAM_CRM param_crm
                                       CROSS JOIN PARAM_COM_OUTROS param_com_outros 
                                       WHERE empresas.idempresa = 1";

            // Taking the first row means that if either parameter table holds several rows, only
            // one combination is returned, and which one is not fixed because the query has no
            // ORDER BY.
            return MultiBancoRepositorioBase.SqlQuery<RetInformacoesEmpresaDTO>(_contexto, query).First();
        }

    }
}
