/*
 * Repository for SolfornecEquipamentos built on RepCad. It overrides only the id hooks: tenant id
 * generation does nothing and the sequence name is empty.
 */
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Repositorio.ModuloGeral
{
    public class RepSolfornecEquipamentos : RepCad<SolfornecEquipamentos>, IRepSolfornecEquipamentos
    {
        private readonly Contexto _contexto;

        public RepSolfornecEquipamentos(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// No id is assigned here, so the object keeps whatever id it already has.
        /// </summary>
        public override void GeraIdSequenceTenant(SolfornecEquipamentos obj)
        {
        }

        public override string Sequence()
        {
            return string.Empty;
        }
    }
}
