/*
 * Update payload like its CodigoAtendimentoPai siblings plus CodigoTipoServicoIndger, but with
 * Procedente and ServicoSemUc as single chars.
 */
namespace Dominio.ModuloGeral.Contratos
{
    public class AtualizarAtendimentoImpressaoContratoAneelDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// A char defaults to the null character when unset; copying from a string field of a
        /// sibling DTO means choosing one character from it.
        /// </summary>
        public char Procedente { get; set; }
        public int Classificacao { get; set; }
        public int SubClassificacao { get; set; }
        public int Detalhe { get; set; }
        public int CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public char ServicoSemUc { get; set; }
        public int CodigoTipologia { get; set; }
        public int CodigoTipoServicoIndger { get; set; }
        public int CodigoAtendimento { get; set; }
    }
}
