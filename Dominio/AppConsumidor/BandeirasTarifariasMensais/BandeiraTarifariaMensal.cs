/*
 * Month-stamped pair of integer codes; the only repository type here not deriving from Entidade.
 */
using System;

namespace Dominio.AppConsumidor.BandeirasTarifariasMensais
{
    public class BandeiraTarifariaMensal
    {
        public int BandeiraPatamar { get; set; }
        public int Bandeira { get; set; }
        public DateTime AnoMes { get; set; }
    }
}
