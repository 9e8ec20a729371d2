/*
 * Entity of three dates: Competencia and Apresentacao always hold a value, while Leitura may be
 * null.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.AppConsumidor.CalendarioLeiturasMensais
{
    public class CalendarioLeituraMensal : Entidade
    {
        public DateTime Competencia { get; set; }
        public DateTime? Leitura { get; set; }
        public DateTime Apresentacao { get; set; }
    }
}
