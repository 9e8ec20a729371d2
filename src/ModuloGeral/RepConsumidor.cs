/*
 * Repository for Consumidor that exposes only the inherited RepCon operations; its constructor
 * just forwards the context to the base.
 */
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
#nullable enable

namespace Repositorio.ModuloGeral
{
    public class RepConsumidor : RepCon<Consumidor>, IRepConsumidor
    {
        public RepConsumidor(Contexto contexto) : base(contexto)
        {
        }
    }
}
