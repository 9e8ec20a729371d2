using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Seldavio.NetCore.Repositorio.Base.Infra
{
    /// <summary>
    /// The raw query in its static call form; not an extension, so it never competes with
    /// MultiBancoRepositorioBase.SqlQuery.
    /// </summary>
    public static class DbContextHelper
    {
        public static List<T> SqlQuery<T>(DbContext contexto, string sql) where T : new()
        {
            return MultiBancoRepositorioBase.SqlQuery<T>(contexto, sql);
        }
    }
}
