/*
 * Repository for Solicitacoes entities on the RepCon base. It adds nothing beyond storing the
 * shared Contexto.
 */
using Dominio.AppConsumidor.Solicitacoes;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.AppConsumidor
{
    public class RepSolicitacoes : RepCon<Solicitacoes>, IRepSolicitacoes
    {
        private readonly Contexto _contexto;

        public RepSolicitacoes(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }

    }
}
