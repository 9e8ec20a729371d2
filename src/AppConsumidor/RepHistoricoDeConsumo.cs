/*
 * Builds the consumption history of one consumer unit from invoiced reading calculations, using
 * raw SQL run through MultiBancoRepositorioBase.SqlQuery on the Contexto given to the constructor.
 * RecuperarHistoricoDeConsumo derives a starting month from qtdAnos and can add a consumer filter.
 * It copies only the display fields of each row into new DTOs. Only Sequence is overridden, and it
 * returns an empty string.
 */
using Dominio.AppConsumidor.HistoricosDeConsumos;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.AppConsumidor
{
    public class RepHistoricoDeConsumo : RepCad<HistoricoDeConsumo>, IRepHistoricoDeConsumo
    {

        private readonly Contexto _contexto;

        public RepHistoricoDeConsumo(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }
        public override string Sequence()
        {
            //Sequence não é utilizado
            return string.Empty;
        }


        public List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor)
        {
            try
            {
                // Example: with qtdAnos 2 on any day of month M in year Y, dataInicial falls in
                // month M of year Y-2.
                DateTime dataInicial = DateTime.Today.AddYears(-qtdAnos);
                // The MM/yyyy format drops the day, so TO_DATE yields the first of that month.
                // Competencias from that day onward are kept, including all of the starting month.
                string filtroCompetencia = $">= (TO_DATE('{dataInicial.ToString("MM/yyyy")}', 'MM/yyyy'))";
                string filtroConsumidor = "";

                // A codigoConsumidor of 0 leaves {2} empty, so invoices of every consumer of the
                // unit are returned.
                if (codigoConsumidor != 0) { filtroConsumidor = string.Format("AND F.IDCONSUMIDOR = {0}", codigoConsumidor); }
                                                                                                                                                        
                // For group B, KwhReal is C.KWH_REAL; any other group sums QKWH_NP_AT, QKWH_FP_AT
                // and QKWH_IRRIGACAO. CALCULO_LEITURAS_UCA is outer-joined, so calculations
                // without a UCA row are not dropped. Only invoices that are not rectified and have
                // a positive NUMERO_FISCAL count, and rows come newest competencia first.
                string aux = string.Format(@"SELECT C.IDUC,
                                                  C.ANO_MES_ORIGINAL as Competencia,
                                                  TO_CHAR (C.ANO_MES_ORIGINAL, 'mm/yyyy') as Ano,
                                                  C.LEITURA_LIDA as LeituraLida,
                                                  CASE
                                                     WHEN F.GRUPO = 'B' THEN C.KWH_REAL
                                                     ELSE QKWH_NP_AT + QKWH_FP_AT + QKWH_IRRIGACAO
                                                  END
                                                     AS KwhReal,
                                                  F.IDCONSUMIDOR
                                            FROM CALCULO_LEITURAS_UCB C,
                                                 CALCULO_LEITURAS_UCA CA, 
		                                         FATURA F
                                           WHERE F.IDCALCULO = C.IDCALCULO
                                             AND C.IDCALCULO = CA.IDCALCULO(+)
                                             AND F.RETIFICADO = 'N'
                                             AND F.NUMERO_FISCAL > 0
                                             AND C.IDUC = {0}
                                             AND C.ANO_MES_ORIGINAL {1}
                                             {2}
                                           ORDER BY C.ANO_MES_ORIGINAL DESC", codigoUc, filtroCompetencia, filtroConsumidor);

                var listaConsumo = MultiBancoRepositorioBase.SqlQuery<HistoricoDeConsumoDTO>(_contexto, aux).ToList();
                List<HistoricoDeConsumoDTO> resultado = new List<HistoricoDeConsumoDTO>();

                if (listaConsumo != null)
                {
                    // Only Ano, Competencia, KwhReal and LeituraLida are carried over. The other
                    // selected columns, IDUC and IDCONSUMIDOR, are not copied into the result.
                    resultado = listaConsumo.Select(x => new HistoricoDeConsumoDTO
                    {
                        Ano = x.Ano,
                        Competencia = x.Competencia,
                        KwhReal = x.KwhReal,
                        LeituraLida = x.LeituraLida,
                    }).ToList();

                }
                else
                {
                    resultado = new List<HistoricoDeConsumoDTO>();                    
                }
                
                return resultado;


            }
            catch (Exception ex)
            {
                // The failure is rethrown as a plain Exception holding the same message.
                throw new Exception(ex.Message);
            }
        }
    }
}
