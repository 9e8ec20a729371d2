using System;
using System.Security.Cryptography;

namespace Dominio.Usuarios
{
    public static class TokenService
    {
        /// <summary>
        /// A new token on every call: the user's id and the token's kind, then a random part
        /// (65 characters in all).
        /// </summary>
        public static string GerarTokenEmail(Guid idUsuario, EnumValidacaoToken tipo)
        {
            return $"{idUsuario:N}{(int)tipo}{Convert.ToHexString(RandomNumberGenerator.GetBytes(16))}";
        }
    }
}
