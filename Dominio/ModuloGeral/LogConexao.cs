/*
 * An int-keyed connection log entry: UC code, type, IP, machine name, digit, note and timestamp,
 * with an optional user.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class LogConexao : Entidade
    {
        public long CodigoUc { get; set; }
        public int Tipo { get; set; }
        public string IP { get; set; }
        public string Maquina { get; set; }
        public int Digito { get; set; }
        public string Observacao { get; set; }
        public DateTime DataHora { get; set; }
        /// <summary>
        /// A nullable Guid, the same key type Usuario inherits from EntidadeGuid.
        /// </summary>
        public Guid? CodigoAvUsuario { get; set; }
    }
}
