/*
 * Repository for CalcItem that relies entirely on inherited RepCon behaviour over the given
 * context.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepCalcItem : RepCon<CalcItem>, IRepCalcItem
    {
        public RepCalcItem(Contexto contexto) : base(contexto) { }
    }
}
