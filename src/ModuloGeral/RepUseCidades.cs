/*
 * Repository for UseCidades built on RepCon. Its constructor hands the shared Contexto to the base
 * and keeps its own reference to it.
 */
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepUseCidades : RepCon<UseCidades>, IRepUseCidades
    {
        private readonly Contexto _contexto;

        public RepUseCidades(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }
    }
}
