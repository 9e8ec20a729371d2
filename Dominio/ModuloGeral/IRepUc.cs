/*
 * Queries Uc records and adds one date lookup by parent attendance code.
 */
using System;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public interface IRepUc : IRepCon<Uc>
    {
        DateTime TrazDataInicialAtendimento(int codigoAtendimentoPai);
    }
}
