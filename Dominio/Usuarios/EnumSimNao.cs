/*
 * Yes or no stored as an int, with Nao as 0 and Sim as 1.
 */
namespace Dominio.Usuarios
{
    public enum EnumSimNao
    {
        Nao = 0,
        Sim = 1
    }
}
