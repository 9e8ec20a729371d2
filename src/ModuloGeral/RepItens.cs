/*
 * Repository for Itens that relies entirely on inherited RepCon behaviour over the given context.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepItens : RepCon<Itens>, IRepItens
    {
        public RepItens(Contexto contexto) : base(contexto) { }
    }
}
