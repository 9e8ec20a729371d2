/*
 * Repository for SolicitacoesManUc entities on the RepCon base. It only keeps the shared Contexto
 * and adds no queries or overrides.
 */
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.AppConsumidor
{
    public class RepSolicitacoesManUc : RepCon<SolicitacoesManUc>, IRepSolicitacoesManUc
    {
        private readonly Contexto _contexto;

        public RepSolicitacoesManUc(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }


    }
}
