/*
 * A list of service rows together with a total count and a pending count.
 */
using System.Collections.Generic;

namespace Dominio.ModuloGeral
{
    public class RetServicosSolicitadosDTO
    {
        public List<RetServicosDTO> ListaRetServicosDto { get; set; }
        public int Total { get; set; }
        public int Pendentes { get; set; }
    }
}
