/*
 * Pairs a bool UcPodeReligarEmConfianca with a Msg string.
 */
namespace Dominio.ChatBot
{
    public class PermiteReligacoesDTO
    {
        public bool UcPodeReligarEmConfianca { get; set; }
        public string Msg { get; set; }
    }
}
