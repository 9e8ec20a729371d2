/*
 * Repository for SolfornecEmailAdd that keeps the generic RepCad behaviour and overrides only the
 * id hooks. No tenant sequence id is generated, and the sequence name is an empty string.
 */
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Repositorio.ModuloGeral
{
    public class RepSolfornecEmailAdd : RepCad<SolfornecEmailAdd>, IRepSolfornecEmailAdd
    {
        private readonly Contexto _contexto;

        public RepSolfornecEmailAdd(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Empty on purpose, so no id is set here before an insert.
        /// </summary>
        public override void GeraIdSequenceTenant(SolfornecEmailAdd obj)
        {
        }

        public override string Sequence()
        {
            return string.Empty;
        }
    }
}
