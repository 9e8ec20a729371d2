/*
 * Calendar row in which each date has a string companion that nothing here keeps in step, so
 * whoever fills it must set both; Leitura alone may be null.
 */
using System;

namespace Dominio.AppConsumidor.CalendarioLeiturasMensais
{
    public class CalendarioLeituraMensalDTO
    {
        public int Idcalendario { get; set; }
        public DateTime Competencia { get; set; }
        public string CompetenciaStr { get; set; }
        public DateTime? Leitura { get; set; }
        public string LeituraStr { get; set; }
        public DateTime Apresentacao { get; set; }
        public string ApresentacaoStr { get; set; }
    }
}
