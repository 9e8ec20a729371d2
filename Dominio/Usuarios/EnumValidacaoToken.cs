namespace Dominio.Usuarios
{
    /// <summary>
    /// What a token sent by e-mail is for: resetting the password or verifying the address.
    /// </summary>
    public enum EnumValidacaoToken
    {
        RESETSENHA = 1,
        VERIFICACAOEMAIL = 2
    }
}
