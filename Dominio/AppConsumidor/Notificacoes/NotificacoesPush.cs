/*
 * One notification row: Texto and Status, an Origem code with its description, Iduc and
 * Idsequencial_Cfg_Uc keys, and device fields.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.AppConsumidor.Notificacoes
{
    public class NotificacoesPush : Entidade
    {
        public int Idseqnotificacoes { get; set; }
        public string Texto { get; set; }
        public string Status { get; set; }
        public int Idsequencial_Cfg_Uc { get; set; }
        /// <summary>
        /// Descricao_Origem sits beside this code, but nothing here ties the two together.
        /// </summary>
        public int Origem { get; set; }
        public string Descricao_Origem { get; set; }
        public long Iduc { get; set; }
        public string Sistema_Operacional { get; set; }
        public string Token { get; set; }
        public string Iddispositivo { get; set; }
    }
}
