/*
 * Repository for TarifasIlpParam that adds no members of its own and only passes the context to
 * RepCon.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepTarifasIlpParam : RepCon<TarifasIlpParam>, IRepTarifasIlpParam
    {
        public RepTarifasIlpParam(Contexto contexto) : base(contexto)
        {
        }
    }
}
