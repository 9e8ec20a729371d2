/*
 * Entity with codes, DataHora and three print fields, LocalImpressao, DataHoraImpressao and
 * UsuarioImpressao, that nothing here forces to be set together.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral.Contratos
{
    public class ContratoAdesaoImpressao : Entidade
    {
        public int CodigoProcesso { get; set; }
        public int OrigemContrato { get; set; }
        public string ContratoImpresso { get; set; }
        public DateTime DataHora { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        /// <summary>
        /// Holds EnumContratoAdesaoImpressaoLocalImpressao values by cast; (int)AgenciaG2 stores 1.
        /// </summary>
        public int? LocalImpressao { get; set; }
        public DateTime? DataHoraImpressao { get; set; }
        public string UsuarioImpressao { get; set; }
    }
}
