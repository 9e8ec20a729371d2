/*
 * An int-keyed supply request: applicant identity and contacts, built area and class,
 * rural-producer and benefit data, due day, address codes and coordinates, linked attendance and
 * process codes, status, and the analysing user.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class SolicitacaoFornecimento : Entidade
    {
        public int CodigoConsumidor { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
        public string Email { get; set; }
        public string FoneCelular { get; set; }
        public string Fone { get; set; }
        public string FaturaEmail { get; set; }
        public decimal AreaConstruida { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubclasse { get; set; }
        public string NumeroProdutorRural { get; set; }
        /// <summary>
        /// Not nullable, so a request with no rural-producer number still holds a date,
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime NumeroProdutorRuralValidade { get; set; }
        public string CodigoNis { get; set; }
        /// <summary>
        /// The only nullable field here, so an unset benefit type stays null instead of 0.
        /// </summary>
        public int? TipoBeneficio { get; set; }
        public string CpfBeneficiario { get; set; }
        public string NomeBeneficiario { get; set; }
        public string CodigoDomicilio { get; set; }
        /// <summary>
        /// A plain int day; no range is enforced here.
        /// </summary>
        public int DiaVencimento { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoRua { get; set; }
        /// <summary>
        /// An int here, while UseEmpresas keeps its address number as a string.
        /// </summary>
        public int NumeroEndereco { get; set; }
        public string ComplementoEndereco { get; set; }
        public string Cep { get; set; }
        /// <summary>
        /// Decimal coordinates default to 0 when they are not set.
        /// </summary>
        public decimal CoordenadasLat { get; set; }
        public decimal CoordenadasLong { get; set; }
        public int CodigoAtendimento { get; set; }
        public int CodigoProcesso { get; set; }
        /// <summary>
        /// A bare int status; no values are defined here.
        /// </summary>
        public int Status { get; set; }
        public DateTime DataHora { get; set; }
        public string UsuarioAnalise { get; set; }
        public string PossuiComprovacaoCarga { get; set; }
        public string EstadoCivil { get; set; }
        public string Sexo { get; set; }
        public string Nacionalidade { get; set; }
    }
}
