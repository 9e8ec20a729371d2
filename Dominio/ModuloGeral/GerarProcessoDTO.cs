/*
 * Fields for opening a process: origin, type and stage codes, the opening date, free-text title,
 * party, address and note, and the consumer code it concerns.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class GerarProcessoDTO
    {
        public int ProcessoOrigem { get; set; }
        public int TipoProcesso { get; set; }
        public int EtapaProcesso { get; set; }
        public DateTime DataAbertura { get; set; }
        public string Titulo { get; set; }
        public string Interessado { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// A long, the same type as the key Uc inherits from EntidadeLong.
        /// </summary>
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
    }
}
