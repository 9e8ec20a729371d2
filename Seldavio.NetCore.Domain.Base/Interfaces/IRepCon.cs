using System.Linq;

namespace Seldavio.NetCore.Domain.Base.Interfaces
{
    /// <summary>
    /// Read-only repository: the entity's records as a query.
    /// </summary>
    public interface IRepCon<T> where T : class
    {
        IQueryable<T> Recuperar();
    }
}
