/*
 * One int-keyed settings row of string values: message texts with their display switches,
 * per-feature switches, colours, and link URLs.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class ParamCrm : Entidade
    {
        /// <summary>
        /// Each message setting comes as a body, a title and an Exibir switch; the RemocaoPostes
        /// group below has the same three parts.
        /// </summary>
        public string CorpoMsgFaltaEnergiaAv { get; set; }
        public string TituloMsgFaltaEnergiaAv { get; set; }
        public string ExibirMsgFaltaEnergiaAv { get; set; }
        public string UrlEntendaSuaContaAv { get; set; }
        public string UrlPoliticaPrivacidadeAv { get; set; }
        public string UrlLogotipoAv { get; set; }
        /// <summary>
        /// Each Usa...Av property is a per-feature switch held as a string; no enum limits its
        /// values.
        /// </summary>
        public string UsaInformarFaltaEnergiaAv { get; set; }
        public string UsaReparoIluminacaoPubAv { get; set; }
        public string UsaAfericaoMedidorAv { get; set; }
        public string UsaSolfornecAv { get; set; }
        public string UsaDenunciaIrregAv { get; set; }
        public string UsaDesligamentoUnidadeAv { get; set; }
        public string UsaRemocaoPosteAv { get; set; }
        public string UsaNiveisTensaoAv { get; set; }
        public string UsaInformarAutoleituraAv { get; set; }
        public string UsaCopiaGravacaoAv { get; set; }
        public string UsaEncerramentoContratoAv { get; set; }
        public string UsaOutrosAv { get; set; }
        public string UsaDanosEletricosAv { get; set; }
        public string UsaSegundaViaRapidaAv { get; set; }
        /// <summary>
        /// Colours are plain strings and nothing here checks their format; RetInformacoesEmpresaDTO
        /// has all ten names unchanged.
        /// </summary>
        public string CorContrasteAv { get; set; }
        public string CorPrimeiraAv { get; set; }
        public string CorSegunda1Av { get; set; }
        public string CorSegunda2Av { get; set; }
        public string CorTerceiraAv { get; set; }
        public string CorInformacaoAv { get; set; }
        public string CorTextoAv { get; set; }
        public string CorTexto2Av { get; set; }
        public string CorAvisoAv { get; set; }
        public string CorErroAv { get; set; }
        /// <summary>
        /// The second message group, laid out like the FaltaEnergia one above it.
        /// </summary>
        public string ExibirMsgRemocaoPostesAv { get; set; }
        public string TituloMsgRemocaoPostesAv { get; set; }
        public string CorpoMsgRemocaoPostesAv { get; set; }
        /// <summary>
        /// Social and signup links, the only properties here without the Av suffix.
        /// </summary>
        public string UrlTwitter { get; set; }
        public string UrlInstagram { get; set; }
        public string UrlFacebook { get; set; }
        public string UrlLinkedin { get; set; }
        public string UrlCadastro { get; set; }
    }
}
