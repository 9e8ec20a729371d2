/*
 * Entity for one chatbot contact: DataHora, Nome, Fone, an int Ano, and a CodigoUc that may be
 * null.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ChatBot
{
    public class AtendChatBot : Entidade
    {
        public DateTime DataHora { get; set; }
        public long? CodigoUc { get; set; }
        public int Ano { get; set; }
        public string Nome { get; set; }
        public string Fone { get; set; }
    }
}
