/*
 * An int-keyed company record: tenant code, names, contact and address fields, tax registrations
 * and regimes, accounting flags, and its city through CodigoCidade.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class UseEmpresas : Entidade
    {
        public int CodigoEmpresaTenant { get; set; }
        public string Nome { get; set; }
        public string RazaoSocial { get; set; }
        public string Apelido { get; set; }
        public string Email { get; set; }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
        /// <summary>
        /// The address number, phones and fax are strings, so leading zeros and letters are kept.
        /// </summary>
        public string NumeroEnd { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string ComplEndereco { get; set; }
        public string DddFone { get; set; }
        public string Fone { get; set; }
        public string DddFax { get; set; }
        public string Fax { get; set; }
        public int CodigoCidade { get; set; }
        public string InscEstadual { get; set; }
        public string InscMunicipal { get; set; }
        /// <summary>
        /// Ativo is a string here, while Usuario.Ativo uses EnumSimNao.
        /// </summary>
        public string Ativo { get; set; }
        public int RegimeTributario { get; set; }
        public string ContribIcms { get; set; }
        public string ContribIpi { get; set; }
        public string UsaCtb { get; set; }
        public string UsaCdc { get; set; }
        /// <summary>
        /// These three codes are nullable, while RegimeTributario and RegimeIncidenciaPisCofins are
        /// plain ints.
        /// </summary>
        public int? CodigoRegimeEspTrib { get; set; }
        public int? CodigoPlanoConta { get; set; }
        public int? CodigoPlanoCdc { get; set; }
        public int RegimeIncidenciaPisCofins { get; set; }
        /// <summary>
        /// The navigation to the city whose key CodigoCidade holds.
        /// </summary>
        public UseCidades UseCidades { get; set; }
    }
}
