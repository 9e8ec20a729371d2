using System;

namespace Seldavio.NetCore.Domain.Base.Entidades
{
    /// <summary>
    /// Base of the entities whose key is a Guid.
    /// </summary>
    public abstract class EntidadeGuid
    {
        public Guid Id { get; set; }
    }
}
