/*
 * Supports billing simulation for one consumer unit. DadosSimulacaoFaturamento runs a raw query
 * for the unit's consumer, the current competence and its measurement and tax flags. The two
 * Executa methods call either the standard or the tarifa branca procedure of
 * PKG_SIMULACAO_FATURAMENTO for that unit.
 */
using System.Linq;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepSimulacaoFaturamentoTmp : RepCadLong<SimulacaoFaturamentoTmp>, IRepSimulacaoFaturamentoTmp
    {
        private readonly Contexto _contexto;

        public RepSimulacaoFaturamentoTmp(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        public RetDadosSimulacaoFaturamentoDTO DadosSimulacaoFaturamento(long codigoUc)
        {
            // Competencia comes from a scalar subquery: the largest ANO_MES among
            // FECHAMENTO_FATURAMENTO rows with FECHADO 'R' or 'N', the same for every unit. The
            // aliases match the DTO property names so the rows can be mapped.
            var sql = string.Format(@"SELECT UC.IDCONSUMIDOR as CodigoConsumidor,
                                             (SELECT MAX(ANO_MES)
                                                FROM FECHAMENTO_FATURAMENTO
                                               WHERE FECHAMENTO_FATURAMENTO.FECHADO IN ('R', 'N')) AS Competencia,
                                             UC.TIPO_MED_QH as TipoMedQh,
                                             UC.COBRAR_QH as CobrarQh,
                                             UC.TRIBUTADO as Tributado
                                        FROM UC,
                                             CONSUMIDOR
                                       WHERE UC.IDCONSUMIDOR = CONSUMIDOR.IDCONSUMIDOR
                                         AND UC.IDUC = {0}", codigoUc);

            // Returns null when no UC row has this id or its consumer has no CONSUMIDOR row, since
            // the join is an inner join.
            return _contexto.SqlQuery<RetDadosSimulacaoFaturamentoDTO>(sql).FirstOrDefault();
        }

        public void ExecutaSimulacaoFaturamento(long codigoUc)
        {
            // The unit id is written straight into the call text, so 123 yields
            // sp_simulacao_faturamento(123).
            _contexto.Executar("call PKG_SIMULACAO_FATURAMENTO.sp_simulacao_faturamento(" + codigoUc + ")");
        }
        
        public void ExecutaSimulacaoFaturamentoTarifaBranca(long codigoUc)
        {
            // Same shape as above, but runs the tarifa branca procedure instead.
            _contexto.Executar("call PKG_SIMULACAO_FATURAMENTO.sp_simulacao_fat_branca(" + codigoUc + ")");
        }

        /// <summary>
        /// Left empty, so inserts through this repository get no tenant sequence id from this hook.
        /// </summary>
        public override void GeraIdSequenceTenant(SimulacaoFaturamentoTmp obj)
        {
        }
        
    }
}
