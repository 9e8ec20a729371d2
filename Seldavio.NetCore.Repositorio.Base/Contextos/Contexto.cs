using Microsoft.EntityFrameworkCore;

namespace Seldavio.NetCore.Repositorio.Base.Contextos
{
    /// <summary>
    /// The database context the repositories share; a derived context maps its entities in
    /// ModelCreating.
    /// </summary>
    public class Contexto : DbContext
    {
        public Contexto(DbContextOptions<Contexto> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            ModelCreating(modelBuilder);
        }

        public virtual void ModelCreating(ModelBuilder modelBuilder)
        {
        }
    }
}
