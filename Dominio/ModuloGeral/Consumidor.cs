/*
 * Entity with TipoInscricao, Inscricao and an UcsVinculadas collection that stays null until it is
 * assigned.
 */
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class Consumidor : Entidade
    {
        public int TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public ICollection<Uc> UcsVinculadas { get; set; }
    }
}
