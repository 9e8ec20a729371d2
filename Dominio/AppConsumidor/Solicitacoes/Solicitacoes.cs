/*
 * Entity holding two dates whose property names, unlike every other property here, start in lower
 * case.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.AppConsumidor.Solicitacoes
{
    public class Solicitacoes : Entidade
    {
        public DateTime dataSolicitacao { get; set; }
        public DateTime dataFinalizacaoPrevista { get; set; }
    }
}
