namespace Seldavio.NetCore.Domain.Base.Entidades
{
    /// <summary>
    /// Base of the entities whose key is a long.
    /// </summary>
    public abstract class EntidadeLong
    {
        public long Id { get; set; }
    }
}
