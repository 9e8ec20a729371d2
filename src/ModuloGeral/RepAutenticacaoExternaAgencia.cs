/*
 * Repository for AutenticacaoExternaAgencia that adds nothing to the generic RepCon operations it
 * inherits over the shared context.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepAutenticacaoExternaAgencia : RepCon<AutenticacaoExternaAgencia>, IRepAutenticacaoExternaAgencia
    {
         public RepAutenticacaoExternaAgencia(Contexto contexto) : base(contexto) { }
    }
}
