/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace Repositorio
{
    public class RepTeste
    {
        public RepTeste()
        {
        }
    }
}
