namespace Seldavio.NetCore.Domain.Base.Interfaces
{
    /// <summary>
    /// Repository that also registers new records; the caller saves.
    /// </summary>
    public interface IRepCad<T> : IRepCon<T> where T : class
    {
        void Inserir(T obj);
    }
}
