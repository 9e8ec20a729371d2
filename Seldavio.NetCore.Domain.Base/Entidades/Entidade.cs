namespace Seldavio.NetCore.Domain.Base.Entidades
{
    /// <summary>
    /// Base of the entities whose key is an int.
    /// </summary>
    public abstract class Entidade
    {
        public int Id { get; set; }
    }
}
