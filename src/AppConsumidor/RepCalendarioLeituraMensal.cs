/*
 * Reads monthly reading calendar data with Oracle-style SQL, run through
 * MultiBancoRepositorioBase.SqlQuery against the Contexto given to the constructor.
 * RecuperarIdCalendario asks a database function for the calendar that applies to one consumer
 * unit in the current month. RecuperarTodosPorCalendario lists one calendar's entries in a window
 * of months around today. Each method rethrows any failure as a plain Exception with the same
 * message.
 */
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using System.Linq;

namespace Repositorio.AppConsumidor
{
    /// <summary>
    /// Repository for monthly reading calendars. Its own queries are raw SQL, and no sequence or
    /// tenant id is generated.
    /// </summary>
    public class RepCalendarioLeituraMensal : RepCad<CalendarioLeituraMensal>, IRepCalendarioLeituraMensal
    {

        /// <summary>
        /// Kept so the raw queries run on the same context the base class received.
        /// </summary>
        private readonly Contexto _contexto;

        public RepCalendarioLeituraMensal(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }
        public override void GeraIdSequenceTenant(CalendarioLeituraMensal obj)
        {
            //Tenant não é utilizado
        }
        public override string Sequence()
        {
            //Sequence não é utilizado
            return string.Empty;
        }

        public List<CalendarioLeituraMensalDTO> RecuperarTodosPorCalendario(int idcalendario)
        {
            try
            {
                // Window: the bounds are the first day of last month and the first day of the
                // month six months ahead, both inclusive. So a competencia stored on the first of
                // a month covers eight months, and a later day in that sixth month falls outside.
                // Each date is also returned as a ready-formatted string column.
                string aux = string.Format(@"select idcalendario,
                                               competencia,
                                               to_char (competencia, 'mm/yyyy') as CompetenciaStr,
                                               leitura,
                                               to_char (leitura, 'dd/mm/yyyy') as LeituraStr,
                                               apresentacao,
                                               to_char (apresentacao, 'dd/mm/yyyy') as ApresentacaoStr
                                          from calendario_leitura_mensal
                                         where competencia between add_months (trunc (sysdate, 'mm'), -1)
                                           and add_months (trunc (sysdate, 'mm'), 6)
                                           and idcalendario = {0}", idcalendario);
                
                // ToList reads every row at once, so any database error is raised inside the try.
                return MultiBancoRepositorioBase.SqlQuery<CalendarioLeituraMensalDTO>(_contexto, aux).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        public CalendarioLeituraIdDTO RecuperarIdCalendario(long codigoUc)
        {
            try
            {
                // pkg_fat.f_buscacalendariouc receives the unit's grouping columns and the first
                // day of the current month, and its result is returned as codigoCalendario. The
                // inner join on consumidor keeps only units that have a matching consumer row.
                string aux = string.Format(@" SELECT (pkg_fat.f_buscacalendariouc (uc.iduc,
                                                  uc.idgrupofat,
                                                  uc.idregiao,
                                                  uc.idbairro,
                                                  uc.idrota,
                                                  uc.iddiavencto,
                                                  TRUNC (SYSDATE, 'mm'),
                                                  uc.idlocalentrega)) AS codigoCalendario
                                            FROM uc, consumidor
                                           WHERE uc.idconsumidor = consumidor.idconsumidor
                                             and iduc = {0}", codigoUc);

                // FirstOrDefault returns null when no unit with that iduc is found through the
                // join.
                return MultiBancoRepositorioBase.SqlQuery<CalendarioLeituraIdDTO>(_contexto, aux).FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
