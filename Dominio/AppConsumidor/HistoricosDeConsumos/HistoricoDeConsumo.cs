/*
 * Entity with no properties of its own beyond what Entidade supplies.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.AppConsumidor.HistoricosDeConsumos
{
    public class HistoricoDeConsumo : Entidade
    {
    }
}
