/*
 * Repository for UseUf built on RepCon. Its constructor hands the shared Contexto to the base and
 * keeps its own reference to it.
 */
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepUseUf : RepCon<UseUf>, IRepUseUf
    {
        private readonly Contexto _contexto;

        public RepUseUf(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }
    }
}
