/*
 * Reads balances and movement history kept in the uc_microgeracao tables of an Oracle database by
 * composing raw SQL text and running it through the Contexto given at construction. Each lookup
 * builds its own query with the unit code, external code or dates interpolated into the text,
 * executes it, and maps the rows to DadosSaldoGd, DadosHistoricoGeracao or
 * DadosHistoricoGeracaoConsumo, keeping only the first row where a single result is returned.
 * Balances come from two sources: database package functions called once per canal code 0 to 4,
 * and running sums computed in the query over uc_microgeracao_historico, adding qtde_kwh for
 * action S and subtracting it otherwise. The lookups share nothing but the context and need no
 * particular call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.Oracle;
using Dominio.ModuloGeral;
using Repositorio.Infra;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
namespace Repositorio.ModuloGeral
{
    /// <summary>
    /// Repository for UcMicrogeracao in which RepCad supplies the generic entity operations and
    /// this class adds read-only lookups written as SQL over uc, uc_microgeracao,
    /// uc_microgeracao_vinc, uc_microgeracao_historico, consumidor, calculo_dados, fatura and
    /// fatura_valores_mg. Every lookup here runs a single SELECT and writes nothing. The
    /// single-result lookups end in FirstOrDefault, so they return null when no row matches and
    /// silently keep the first row when several do; the list lookups return an empty list when
    /// nothing matches. The column aliases in each query are the names the returned columns carry.
    /// </summary>
    public  class RepUcMicrogeracao : RepCad<UcMicrogeracao>, IRepUcMicrogeracao
    {
        /// <summary>
        /// The same Contexto object that the constructor hands to RepCad, kept in this class so the
        /// lookups can call SqlQuery on it directly and pass it to
        /// RepositorioUtils.SqlAlternativeQuery. It is the only field this class declares, and
        /// every query below goes through it.
        /// </summary>
        private readonly Contexto _contexto;
        /// <summary>
        /// The one context is given both to RepCad and to the field below, so the generic
        /// operations of the base class and the raw queries of this class work on the same Contexto
        /// object.
        /// </summary>
        public RepUcMicrogeracao(Contexto contexto) : base(contexto)
        {
            // Assigned once here; being readonly, it keeps every lookup bound to the context
            // received at construction for the whole life of the repository.
            _contexto = contexto;
        }

        /// <summary>
        /// Returns, for one unit, fifteen channel totals split by canal code and by a group value
        /// of 1, 2 or 3, plus SaldoExpirarMes and five MenorMes columns for the current month.
        /// UcVinculada decides how codigoUc is read: as a linked unit found through
        /// uc_microgeracao_vinc.iduc_vinc, or as a unit that has its own uc_microgeracao record.
        /// The two branches select the same aliases, so the caller gets the same DadosSaldoGd shape
        /// either way. Returns null when the unit is not found in the chosen table.
        /// </summary>
        public DadosSaldoGd BuscaDadosSaldoGd(long codigoUc, string UcVinculada)
        {
            // Both branches below assign the full query text, so this initial value is always
            // replaced before anything is sent to SqlQuery.
            string ConsultaSaldoGd = String.Empty;
            // The comparison is exact and case-sensitive: only the string S takes the linked path,
            // while s, N, an empty string and null all fall to the else branch and look codigoUc
            // up as a unit with its own uc_microgeracao record.
            if (UcVinculada == "S")
            {
                // Linked path: codigoUc is matched against uc_microgeracao_vinc.iduc_vinc, and
                // every function receives that linked unit together with the consumer on its own
                // uc row (alias ucVinc), while grupo_transicao_lei_14300 for the MenorMes columns
                // comes from the generating unit's uc_microgeracao row reached through
                // IDUC_MICROGERADORA. The inner join to uc on uc_microgeracao.iduc selects no
                // column yet still drops links whose generating unit has no uc row. A unit linked
                // to more than one generating unit yields one row per link.
                ConsultaSaldoGd = $@"select pkg_microgeracao_leit.f_traz_saldo_total_canal(0, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            1) as SaldoKwhGdI, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(1, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            1) as SaldoKwhNpGdI,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(2, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            1) as SaldoKwhFpGdI, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(4, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            1) as SaldoKwhIntGdI,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(3, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            1) as SaldoKwhIrrigGdI,
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(0, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            2) as SaldoKwhGdII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(1, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            2) as SaldoKwhNpGdII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(2, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            2) as SaldoKwhFpGdII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(4, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            2) as SaldoKwhIntGdII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(3, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            2) as SaldoKwhIrrigGdII,                                                                                            
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(0, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            3) as SaldoKwhGdIII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(1, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            3) as SaldoKwhNpGdIII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(2, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            3) as SaldoKwhFpGdIII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(4, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            3) as SaldoKwhIntGdIII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(3, 
                                                                                            uc_microgeracao_vinc.iduc_vinc,
                                                                                            ucVinc.idconsumidor,
                                                                                            3) as SaldoKwhIrrigGdIII,                                                                                                
                                             pkg_microgeracao.f_traz_saldo_expirar_mes_canal(uc_microgeracao_vinc.iduc_vinc,
                                                                                             ucVinc.idconsumidor,
                                                                                             trunc(sysdate,'mm'), 
                                                                                             0) as SaldoExpirarMes,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          ucVinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          0,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwh,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          ucVinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          1,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwhNp ,                                                    
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          ucVinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          2,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwhFp,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          ucVinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          4,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesInt,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          ucVinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          3,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesIrrig                                                                                                                                                                                                                                                                                       
                                        from uc_microgeracao_vinc JOIN
                                        	 uc_microgeracao on (uc_microgeracao.iduc = uc_microgeracao_vinc.IDUC_MICROGERADORA) JOIN	
                                             uc on (uc.iduc = uc_microgeracao.iduc) JOIN	
                                             uc ucVinc on (ucVinc.iduc = uc_microgeracao_vinc.iduc_vinc)
                                       where uc_microgeracao_vinc.iduc_vinc = {codigoUc}";
            }
            else
            {
                // Direct path: codigoUc is the iduc of a uc_microgeracao record, and the functions
                // receive that unit with its own uc.idconsumidor and its own
                // grupo_transicao_lei_14300. In both branches the first argument of
                // f_traz_saldo_total_canal is the canal code and the last is fixed at 1, 2 or 3,
                // so SaldoKwhFpGdII, for example, is canal 2 with 2 as the last argument.
                // SaldoExpirarMes and the MenorMes columns use trunc(sysdate,'mm'), the first day
                // of the current month by the database server clock, so the result changes when
                // the month turns there.
                ConsultaSaldoGd = $@"select pkg_microgeracao_leit.f_traz_saldo_total_canal(0, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            1) as SaldoKwhGdI, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(1, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            1) as SaldoKwhNpGdI,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(2, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            1) as SaldoKwhFpGdI, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(4, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            1) as SaldoKwhIntGdI,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(3, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            1) as SaldoKwhIrrigGdI,
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(0, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            2) as SaldoKwhGdII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(1, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            2) as SaldoKwhNpGdII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(2, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            2) as SaldoKwhFpGdII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(4, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            2) as SaldoKwhIntGdII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(3, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            2) as SaldoKwhIrrigGdII,                                                                                            
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(0, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            3) as SaldoKwhGdIII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(1, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            3) as SaldoKwhNpGdIII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(2, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            3) as SaldoKwhFpGdIII, 
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(4, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            3) as SaldoKwhIntGdIII,                                                      
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal(3, 
                                                                                            uc_microgeracao.iduc,
                                                                                            uc.idconsumidor,
                                                                                            3) as SaldoKwhIrrigGdIII,                                                                                                
                                             pkg_microgeracao.f_traz_saldo_expirar_mes_canal(uc_microgeracao.iduc,
                                                                                             uc.idconsumidor,
                                                                                             trunc(sysdate,'mm'), 
                                                                                             0) as SaldoExpirarMes,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao.iduc,
                                                                                          uc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          0,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwh,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao.iduc,
                                                                                          uc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          1,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwhNp ,                                                    
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao.iduc,
                                                                                          uc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          2,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwhFp,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao.iduc,
                                                                                          uc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          4,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesInt,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao.iduc,
                                                                                          uc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          3,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesIrrig                                                                                                                                                                                                                                                                                       
                                        from uc_microgeracao join
                                             uc on (uc.iduc = uc_microgeracao.iduc)
                                       where uc_microgeracao.iduc = {codigoUc}";
            }

            // ToList materializes every row before FirstOrDefault keeps the first, so with several
            // links the row returned is whichever the database yields first, since the query sets
            // no order, and with no match the method returns null. codigoUc is a long, so
            // interpolating it can only put digits, with an optional leading minus sign, into the
            // WHERE clause.
            return _contexto.SqlQuery<DadosSaldoGd>(ConsultaSaldoGd).ToList().FirstOrDefault();
        }
        
        /// <summary>
        /// Returns the balances of a linked unit for its own group only: each channel total gets
        /// the generating unit's grupo_transicao_lei_14300 as its last argument instead of the
        /// fixed 1 to 3, so the result fills SaldoKwh, SaldoKwhNp, SaldoKwhFp, SaldoKwhIrrig and
        /// SaldoKwhInt rather than the per-group columns of BuscaDadosSaldoGd. The link can be
        /// found by internal id, by external code, or by both together. NomeConsumidor carries the
        /// name of the consumer recorded on the link row itself.
        /// </summary>
        public DadosSaldoGd BuscaDadosSaldoGdVinculada(long? codigoUcVinc, string codigoUcExterna)
        {
            // Unlike BuscaDadosSaldoGd, the consumer passed to every function is the idconsumidor
            // stored on the uc_microgeracao_vinc row, and the query has no join to uc at all. The
            // inner join to consumidor drops links whose consumer has no consumidor row, and the
            // join to uc_microgeracao drops links without a generating-unit record. The text ends
            // right after the FROM clause, so the conditions below are appended to it in order,
            // each starting with its own leading space.
            string ConsultaSaldoGd = $@"select pkg_microgeracao_leit.f_traz_saldo_total_canal (0,
                                             						uc_microgeracao_vinc.iduc_vinc,
                                                                                             uc_microgeracao_vinc.idconsumidor,
                                                                                             uc_microgeracao.grupo_transicao_lei_14300)  as SaldoKwh,
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal (1,
                                             						uc_microgeracao_vinc.iduc_vinc,
                                                                                             uc_microgeracao_vinc.idconsumidor,
                                                                                             uc_microgeracao.grupo_transicao_lei_14300)  as SaldoKwhNp,  
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal (2,
                                             						uc_microgeracao_vinc.iduc_vinc,
                                                                                             uc_microgeracao_vinc.idconsumidor,
                                                                                             uc_microgeracao.grupo_transicao_lei_14300)  as SaldoKwhFp,   
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal (3,
                                             						uc_microgeracao_vinc.iduc_vinc,
                                                                                             uc_microgeracao_vinc.idconsumidor,
                                                                                             uc_microgeracao.grupo_transicao_lei_14300)  as SaldoKwhIrrig,  
                                             pkg_microgeracao_leit.f_traz_saldo_total_canal (4,
                                             						uc_microgeracao_vinc.iduc_vinc,
                                                                                             uc_microgeracao_vinc.idconsumidor,
                                                                                             uc_microgeracao.grupo_transicao_lei_14300)  as SaldoKwhInt,      
                                             pkg_microgeracao.f_traz_saldo_expirar_mes_canal(uc_microgeracao_vinc.iduc_vinc,
                                                                                             uc_microgeracao_vinc.idconsumidor,
                                                                                             trunc(sysdate,'mm'), 
                                                                                             0) as SaldoExpirarMes,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          uc_microgeracao_vinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          0,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwh,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          uc_microgeracao_vinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          1,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwhNp ,                                                    
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          uc_microgeracao_vinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          2,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesKwhFp,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          uc_microgeracao_vinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          4,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesInt,
                                             pkg_microgeracao_leit.f_traz_menor_mes_saldo(uc_microgeracao_vinc.iduc_vinc,
                                                                                          uc_microgeracao_vinc.idconsumidor,
                                                                                          trunc(sysdate,'mm'), 
                                                                                          3,
                                                                                          uc_microgeracao.grupo_transicao_lei_14300)  as MenorMesIrrig,
                                             consumidor.nome as NomeConsumidor
                                        from uc_microgeracao_vinc join
                                             uc_microgeracao on (uc_microgeracao.iduc = uc_microgeracao_vinc.iduc_microgeradora) join
                                             consumidor on (uc_microgeracao_vinc.idconsumidor = consumidor.idconsumidor) ";
            // A null internal id adds no condition at all; a non-null value becomes a bare numeric
            // literal, so 123 produces where uc_microgeracao_vinc.iduc_vinc = 123.
            if (codigoUcVinc != null)
            {
                // When present, this condition is always the first one and therefore opens the
                // WHERE clause; the external-code step below tests codigoUcVinc again to know
                // whether a WHERE already exists.
                ConsultaSaldoGd = ConsultaSaldoGd +
                $@" where uc_microgeracao_vinc.iduc_vinc = {codigoUcVinc}";
            }

            // A null, empty or whitespace-only external code adds no condition. When neither
            // filter applies the query has no WHERE clause, and the method returns the first row
            // of the whole join across all links.
            if (!String.IsNullOrEmpty(codigoUcExterna) && !String.IsNullOrWhiteSpace(codigoUcExterna))
            {
                // The keyword depends on whether the id filter was added: with both filters the
                // clause reads where iduc_vinc = 123 and iduc_externa = '...', with only the code
                // it opens with where. Each single quote in the code is doubled so the value stays
                // one SQL string literal, turning O'B into 'O''B'. The value is compared exactly
                // as given, with no trimming, so surrounding spaces must match the stored code.
                ConsultaSaldoGd = ConsultaSaldoGd + (codigoUcVinc != null ? " and" : " where") +
                       $@" uc_microgeracao_vinc.iduc_externa = '{codigoUcExterna.Replace("'", "''")}'";
            }

            // With both filters the id and the external code must hold on the same link row. Rows
            // are materialized and only the first is kept, or null is returned when nothing
            // matches.
            return _contexto.SqlQuery<DadosSaldoGd>(ConsultaSaldoGd).ToList().FirstOrDefault();

            
        }

        /// <summary>
        /// Lists, for one unit and the consumer currently on its uc row, the remaining balance of
        /// each canal that is still positive, together with the entry month of that canal's latest
        /// movement and a due month derived from it. Each returned row carries one canal, so the
        /// list holds at most one row per canal and is empty when no canal has a positive balance.
        /// </summary>
        public List<DadosSaldoGd> BuscaDadosSaldoGdVencimento(long codigoUc)
        {
            // Innermost query: saldo_canal is a running total per canal ordered by datahora then
            // idsequencial, adding qtde_kwh for action S and subtracting it for any other action,
            // and rownumber ranks the rows of each canal from latest to earliest by the same keys.
            // Keeping rownumber = 1 leaves the latest row per canal, whose running total is that
            // canal's whole balance; S 100, then D 30, then S 20 on canal 2 leaves 90. Each kept
            // row puts its balance in the alias for its canal and 0 in the other four.
            string ConsultaSaldoGd = $@"SELECT *
                                        FROM (SELECT ano_mes_entrada AS AnoMes,
                                                     CASE
                                                     		WHEN ano_mes_expira = TO_DATE('01011900','DDMMYYYY') THEN ADD_MONTHS(ano_mes_entrada, 60)
                                                     		ELSE ano_mes_saida
                                                   	 END AS VencimentoSaldo,
                                                     ano_mes_saida,
                                                     CASE WHEN canal = 0 THEN saldo_canal ELSE 0 END AS SaldoKwh,
                                                     CASE WHEN canal = 1 THEN saldo_canal ELSE 0 END AS SaldoKwhNp,
                                                     CASE WHEN canal = 2 THEN saldo_canal ELSE 0 END AS SaldoKwhFp,
                                                     CASE WHEN canal = 3 THEN saldo_canal ELSE 0 END AS SaldoKwhIrrig,
                                                     CASE WHEN canal = 4 THEN saldo_canal ELSE 0 END AS SaldoKwhInt
                                                FROM (SELECT umh.idsequencial,
                                                             umh.iduc,
                                                             umh.idconsumidor,
                                                             umh.ano_mes_entrada,
                                                             umh.ano_mes_expira,
                                                             umh.ano_mes_saida,
                                                             umh.canal,
                                                             SUM(CASE WHEN acao = 'S' THEN qtde_kwh ELSE -qtde_kwh END)
                                                                 OVER (PARTITION BY canal ORDER BY datahora, idsequencial
                                                                     ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW) AS saldo_canal,
                                                             ROW_NUMBER() OVER (PARTITION BY canal ORDER BY datahora DESC, idsequencial DESC) AS rownumber
                                                        FROM uc_microgeracao_historico umh JOIN 
                                                             uc ON uc.iduc = umh.iduc AND uc.idconsumidor = umh.idconsumidor
                                                       WHERE uc.iduc = {codigoUc}) 
                                               WHERE rownumber = 1)
                                       WHERE SaldoKwh > 0 OR SaldoKwhNp > 0 OR SaldoKwhFp > 0 OR SaldoKwhInt > 0 OR SaldoKwhIrrig > 0";

            // VencimentoSaldo is ano_mes_entrada plus 60 months, the same calendar month five
            // years on, when ano_mes_expira equals the fixed date in the CASE, and ano_mes_saida
            // otherwise; both come from the latest row of the canal, not from the oldest credit
            // still held. The outer filter drops canals whose balance is zero or negative, and a
            // canal value outside 0 to 4 has all five columns at 0, so it is dropped as well. The
            // list comes back in the order the database yields.
            return _contexto.SqlQuery<DadosSaldoGd>(ConsultaSaldoGd).ToList();
        }

        /// <summary>
        /// Fills only SaldoKwh, SaldoKwhNp, SaldoKwhFp, SaldoKwhInt and SaldoKwhIrrig of
        /// DadosSaldoGd, calling F_traz_saldo_kwh_geracao_mes once per canal code with the same
        /// mapping as the other balance queries: 0 base, 1 Np, 2 Fp, 3 Irrig and 4 Int. Unlike
        /// BuscaDadosSaldoGdVinculada it adds no expiry, MenorMes or name columns, and the month
        /// comes from the caller rather than from the database clock. The inner joins require the
        /// link, its generating-unit record and the linked unit's uc row to exist.
        /// </summary>
        public DadosSaldoGd BuscaDadosSaldoGdVincPorCompetencia(long? codigoUc, DateTime anoMes)
        {
            // Returns per-channel generation-month balances as of anoMes for the unit linked as
            // iduc_vinc, with the linked unit's own consumer; the transition group is the
            // generating unit's. The date is sent day-month-year so the day part of anoMes is
            // kept, which means callers should pass the first of the month if the function expects
            // a month.
            string ConsultaSaldoGd =$@"select pkg_microgeracao_leit.F_traz_saldo_kwh_geracao_mes(uc_microgeracao_vinc.iduc_vinc,
                                                                                           uc.idconsumidor,
                                                                                           0, 
                                                                                           to_date('{anoMes.ToString("ddMMyyyy")}','ddmmyyyy'),
                                                                                           uc_microgeracao.grupo_transicao_lei_14300) as SaldoKwh, 
                                             pkg_microgeracao_leit.F_traz_saldo_kwh_geracao_mes(uc_microgeracao_vinc.iduc_vinc,
                                                                                           uc.idconsumidor,
                                                                                           1, 
                                                                                           to_date('{anoMes.ToString("ddMMyyyy")}','ddmmyyyy'),
                                                                                           uc_microgeracao.grupo_transicao_lei_14300) as SaldoKwhNp,                                                      
                                             pkg_microgeracao_leit.F_traz_saldo_kwh_geracao_mes(uc_microgeracao_vinc.iduc_vinc,
                                                                                           uc.idconsumidor,
                                                                                           2, 
                                                                                           to_date('{anoMes.ToString("ddMMyyyy")}','ddmmyyyy'),
                                                                                           uc_microgeracao.grupo_transicao_lei_14300) as SaldoKwhFp, 
                                             pkg_microgeracao_leit.F_traz_saldo_kwh_geracao_mes(uc_microgeracao_vinc.iduc_vinc, 
                                                                                           uc.idconsumidor,
                                                                                           4,
                                                                                           to_date('{anoMes.ToString("ddMMyyyy")}','ddmmyyyy'),
                                                                                           uc_microgeracao.grupo_transicao_lei_14300) as SaldoKwhInt,                                                      
                                             pkg_microgeracao_leit.F_traz_saldo_kwh_geracao_mes(uc_microgeracao_vinc.iduc_vinc, 
                                                                                           uc.idconsumidor,
                                                                                           3,
                                                                                           to_date('{anoMes.ToString("ddMMyyyy")}','ddmmyyyy'),
                                                                                           uc_microgeracao.grupo_transicao_lei_14300) as SaldoKwhIrrig                                                                                                                                                                                                                                                                                       
                                        from uc_microgeracao_vinc join
                                             uc_microgeracao on (uc_microgeracao.iduc = uc_microgeracao_vinc.IDUC_MICROGERADORA) join
                                             uc on (uc.iduc = uc_microgeracao_vinc.iduc_vinc)
                                       where uc_microgeracao_vinc.iduc_vinc = {codigoUc}";

            // One row comes back per link of the given unit; ToList then FirstOrDefault keeps the
            // first, or returns null when the unit is not linked to any generating unit.
            return _contexto.SqlQuery<DadosSaldoGd>(ConsultaSaldoGd).ToList().FirstOrDefault();

            
        }

        /// <summary>
        /// Lists every movement recorded for one unit under the consumer currently on its uc row,
        /// newest first by idsequencial, each with a signed quantity, a description built by the
        /// database package, invoice discount values and a running balance. The outer ORDER BY only
        /// reverses the output: the running balances are still accumulated oldest first by datahora
        /// and idsequencial inside the subquery, so the first row returned holds the latest total
        /// of its bucket.
        /// </summary>
        public List<DadosHistoricoGeracao> BuscaHistoricoGeracao(long codigoUc)
        {
            // AND binds tighter than OR, so AnoMesEntradaOriginal shows g(mm/yyyy) of the original
            // entry month when that month differs from ano_mes_entrada, or when it differs from
            // ano_mes_saida on a D row; otherwise it is null. QtdeKwh is negated only for D rows,
            // while ACUMULADO adds qtde_kwh for S and subtracts it for every other action.
            // ACUMULADO runs over datahora then idsequencial within buckets: canal 0 and 1 share
            // one total, 4 and 2 each have their own, 3 and any other value share the last. Canal
            // 0 S 100 then canal 1 D 30 gives 100, then 70.
            string ConsultaHistorico = $@"select * 
                                        from (select uc_microgeracao_historico.idsequencial as CodigoSequencial,
                                                     uc_microgeracao_historico.iduc as CodigoUc,
                                                     uc_microgeracao_historico.idconsumidor as CodigoConsumidor,
                                                     uc_microgeracao_historico.acao as Acao,
                                                     case
                                                          when to_char(uc_microgeracao_historico.ano_mes_entrada_original, 'mm/yyyy') <> to_char(uc_microgeracao_historico.ano_mes_entrada, 'mm/yyyy') 
                                                          or to_char(uc_microgeracao_historico.ano_mes_entrada_original, 'mm/yyyy') <> to_char(uc_microgeracao_historico.ano_mes_saida, 'mm/yyyy') 
                                                          and uc_microgeracao_historico.acao = 'D' then 'g('||to_char(uc_microgeracao_historico.ano_mes_entrada_original, 'mm/yyyy')||')'
                                                     end as AnoMesEntradaOriginal,
                                                     uc_microgeracao_historico.ano_mes_entrada as AnoMesEntrada,
                                                     uc_microgeracao_historico.ano_mes_saida as AnoMesSaida,
                                                     case
                                                        when uc_microgeracao_historico.acao='D' then -1
                                                        else 1
                                                     end * uc_microgeracao_historico.qtde_kwh as QtdeKwh,
                                                     uc_microgeracao_historico.canal as Canal,
                                                     pkg_microgeracao.f_traz_nome_historico(uc_microgeracao_historico.iduc,
                                                                                            uc_microgeracao_historico.acao,
                                                                                            uc_microgeracao_historico.detalhe,
                                                                                            case             
                                                                                               when uc_microgeracao_historico.detalhe = 17 then uc_microgeracao_historico.iduc_externa
                                                                                               else to_char(uc_microgeracao_historico.iduc_transferencia)
                                                                                            end,
                                                                                            nvl((select calculo_dados.ano_mes_original
                                                                                                   from calculo_dados 
                                                                                                  where calculo_dados.idcalculo = uc_microgeracao_historico.idcalculo), uc_microgeracao_historico.ano_mes_entrada_original),
                                                                                            uc_microgeracao_historico.canal_transf) as DescricaoHistorico,
                                                     uc_microgeracao_historico.iduc_transferencia as CodigoUcTransferencia,
                                                     abs(nvl((select valor_desc_microgeracao_c1
                                                                from fatura_valores_mg join 
                                                                     fatura on (fatura_valores_mg.idcodfatura = fatura.idcodfatura) 
                                                               where fatura.idcalculo = uc_microgeracao_historico.idcalculo
                                                                 and uc_microgeracao_historico.ano_mes_entrada = (select min(ano_mes_entrada) 
                                                                                                                    from uc_microgeracao_historico u1
                                                                                                                   where u1.idcalculo =uc_microgeracao_historico.idcalculo)),0)) as ValorCreditoC1,
                                                     abs(nvl((select valor_desc_microgeracao_c2
                                                                from fatura_valores_mg join 
                                                                     fatura on (fatura_valores_mg.idcodfatura = fatura.idcodfatura) 
                                                               where fatura.idcalculo = uc_microgeracao_historico.idcalculo
                                                                 and uc_microgeracao_historico.ano_mes_entrada = (select min(ano_mes_entrada) 
                                                                                                                    from uc_microgeracao_historico u1
                                                                                                                   where u1.idcalculo =uc_microgeracao_historico.idcalculo)),0)) as ValorCreditoC2,
                                                     abs(nvl((select valor_desc_microgeracao_c3
                                                                from fatura_valores_mg join 
                                                                     fatura on (fatura_valores_mg.idcodfatura = fatura.idcodfatura) 
                                                               where fatura.idcalculo = uc_microgeracao_historico.idcalculo
                                                                 and uc_microgeracao_historico.ano_mes_entrada = (select min(ano_mes_entrada) 
                                                                                                                    from uc_microgeracao_historico u1
                                                                                                                   where u1.idcalculo =uc_microgeracao_historico.idcalculo)),0)) as ValorCreditoC3,
                                                     abs(nvl((select valor_desc_microgeracao_c4
                                                                from fatura_valores_mg join 
                                                                     fatura on (fatura_valores_mg.idcodfatura = fatura.idcodfatura) 
                                                               where fatura.idcalculo = uc_microgeracao_historico.idcalculo
                                                                 and uc_microgeracao_historico.ano_mes_entrada = (select min(ano_mes_entrada) 
                                                                                                                    from uc_microgeracao_historico u1
                                                                                                                   where u1.idcalculo =uc_microgeracao_historico.idcalculo)),0)) as ValorCreditoC4,                                                                             
                                                     (SUM(case acao
                                                             when 'S' then 1
                                                                      else -1
                                                             end * QTDE_KWH)                         
                                                     OVER(PARTITION BY case             
                                                                          when uc_microgeracao_historico.canal = 0 then 1
                                                                          when uc_microgeracao_historico.canal = 1 then 1
                                                                          when uc_microgeracao_historico.canal = 4 then 2
                                                                          when uc_microgeracao_historico.canal = 2 then 3
                                                                          else 4
                                                                       end
                                                     ORDER BY case             
                                                                 when uc_microgeracao_historico.canal = 0 then 1
                                                                 when uc_microgeracao_historico.canal = 1 then 1
                                                                 when uc_microgeracao_historico.canal = 4 then 2
                                                                 when uc_microgeracao_historico.canal = 2 then 3
                                                                 else 4
                                                              end,datahora,idsequencial ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW )) ACUMULADO,
                                             grupo_transicao_lei_14300 as GrupoTransicaoLei14300
                                        from uc_microgeracao_historico join
                                                                    uc on uc.iduc =  uc_microgeracao_historico.iduc 
                                                                      and uc.idconsumidor = uc_microgeracao_historico.idconsumidor
                                       where uc.iduc = {codigoUc})
                                       order by CodigoSequencial desc";



            // ValorCreditoC1 to C4 take the fatura_valores_mg value of the invoice whose idcalculo
            // matches the row, but only on rows whose ano_mes_entrada is the earliest among
            // history rows of that idcalculo; later rows and rows without an invoice get 0, and
            // abs drops any sign. DescricaoHistorico passes iduc_externa as the reference when
            // detalhe is 17 and iduc_transferencia as text otherwise, with
            // calculo_dados.ano_mes_original falling back to ano_mes_entrada_original. This query
            // runs through RepositorioUtils.SqlAlternativeQuery with the shared context instead of
            // SqlQuery.
            return RepositorioUtils.SqlAlternativeQuery<DadosHistoricoGeracao>(_contexto, ConsultaHistorico).ToList();



        }

        public override string Sequence()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists the movements of one unit whose entry month or exit month falls between
        /// anoMesInicio and anoMesFim, both ends included, with signed quantity, canal, timestamp
        /// and a running balance bucketed exactly as in BuscaHistoricoGeracao. A row qualifies when
        /// either of its two months lies in the range, so a movement entering before the range and
        /// leaving inside it is still listed.
        /// </summary>
        public List<DadosHistoricoGeracaoConsumo> BuscaHistoricoGeracaoConsumo(long codigoUc, DateTime anoMesInicio, DateTime anoMesFim)
        {
            // The join to uc matches iduc only, so rows recorded under any idconsumidor of the
            // unit are included, unlike the other history queries that also match the consumer.
            // The dates are formatted to the day, dropping any time part, so the upper bound is
            // midnight of anoMesFim's date. Because Oracle applies WHERE before analytic
            // functions, Acumulado sums only the rows inside the range, starting from zero at the
            // first of them in each bucket, so it is not the unit's full balance.
            string SqlConsumo = $@"select * 
                                        from (select uc_microgeracao_historico.idsequencial as CodigoSequencial,
                                                     uc_microgeracao_historico.acao as Acao,
                                                     uc_microgeracao_historico.ano_mes_entrada as AnoMesEntrada,
                                                     uc_microgeracao_historico.ano_mes_saida as AnoMesSaida,
                                                     case
                                                        when uc_microgeracao_historico.acao='D' then -1
                                                        else 1
                                                     end * uc_microgeracao_historico.qtde_kwh as QtdeKwh,
                                                     uc_microgeracao_historico.canal as Canal,
                                                     (SUM(case acao
                                                             when 'S' then 1
                                                             else -1
                                                          end * QTDE_KWH)                         
                                                      OVER(PARTITION BY case             
                                                                           when uc_microgeracao_historico.canal = 0 then 1
                                                                           when uc_microgeracao_historico.canal = 1 then 1
                                                                           when uc_microgeracao_historico.canal = 4 then 2
                                                                           when uc_microgeracao_historico.canal = 2 then 3
                                                                           else 4
                                                                        end
                                                      ORDER BY case             
                                                                  when uc_microgeracao_historico.canal = 0 then 1
                                                                  when uc_microgeracao_historico.canal = 1 then 1
                                                                  when uc_microgeracao_historico.canal = 4 then 2
                                                                  when uc_microgeracao_historico.canal = 2 then 3
                                                                  else 4
                                                               end,datahora,idsequencial ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW )) Acumulado,
                                                     uc_microgeracao_historico.datahora as DataHora
                                                from uc_microgeracao_historico join
                                                     uc on (uc.iduc =  uc_microgeracao_historico.iduc)
                                               where ((uc_microgeracao_historico.ano_mes_entrada between to_date('{anoMesInicio.ToString("dd/MM/yyyy")}', 'dd/mm/yyyy') and to_date('{anoMesFim.ToString("dd/MM/yyyy")}', 'dd/mm/yyyy')) or
                                                      (uc_microgeracao_historico.ano_mes_saida between to_date('{anoMesInicio.ToString("dd/MM/yyyy")}', 'dd/mm/yyyy') and to_date('{anoMesFim.ToString("dd/MM/yyyy")}', 'dd/mm/yyyy')))
                                                 and uc_microgeracao_historico.iduc = {codigoUc})";

            // Every matching row is returned through the context's SqlQuery with no ORDER BY
            // applied, so callers that need datahora or sequence order must sort the list; an
            // empty list means no movement of the unit touched the range.
            return _contexto.SqlQuery<DadosHistoricoGeracaoConsumo>(SqlConsumo).ToList();
        }
    }
}
