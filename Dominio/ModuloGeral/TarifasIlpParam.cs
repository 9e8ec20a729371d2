/*
 * An int-keyed parameter row with a validity start date, a message title and body, and a string
 * flag.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class TarifasIlpParam : Entidade
    {
        public DateTime InicioVigencia { get; set; }
        public string CorpoMensagemAv { get; set; }
        public string TituloMensagemAv { get; set; }
        public string GerarServicoAv { get; set; }
    }
}
