/*
 * Flat record of Nome, TipoInscricao and Inscricao, DataNascimento, Email, and the address fields
 * suffixed Ent.
 */
using System;

namespace Dominio.ChatBot
{
    public class DadosParaFlexPagDTO
    {
        public string Nome { get; set; }
        public int TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Email { get; set; }
        public string EnderecoEnt { get; set; }
        public string BairroEnt { get; set; }
        public string CidadeEnt { get; set; }
        public string CepEnt { get; set; }
        public string UfEnt { get; set; }
        /// <summary>
        /// An int, so it cannot hold letters and reads 0 when unset.
        /// </summary>
        public int NumeroEndereco { get; set; }
    }
}
