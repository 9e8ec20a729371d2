/*
 * Serves a chatbot's customer-service flow against an Oracle database. Its read methods look up a
 * consumer unit (UC) by its code: owner and flags, open invoices, disconnection notices, PIX code,
 * reading calendar, reconnection deadlines and prices, and billing address. Its write methods
 * insert a link row or call pkg_av stored procedures through ExecuteSqlRaw with Devart
 * OracleParameter objects, reading results from output parameters after the call returns. The
 * process number returned by GerarReligacaoChatBot is the key that
 * BuscaDadosServicoGeradoReligacaoChatBot looks up in solicitacoes. The only state is the injected
 * Contexto. Null outputs become fixed defaults such as 1900-01-01, zero, 'N' or a space.
 */
using Dominio.ChatBot;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Repositorio.Infra;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Devart.Data.Oracle;
using System.Data;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Infra;
using Seldavio.NetCore.Repositorio.Base;

namespace Repositorio.ChatBot
{
    /// <summary>
    /// Repository for AtendChatBot built on RepCad. GeraIdSequenceTenant does nothing and Sequence
    /// returns an empty string, so the base class gets no sequence name from here.
    /// ProxIdAtendChatBot is a separate way to get a number from the database.
    /// </summary>
    public class RepAtendChatBot : RepCad<AtendChatBot>, IRepAtendChatBot
    {
        /// <summary>
        /// The same Contexto given to the base constructor. It is kept here so every query and
        /// procedure call in this class runs through it.
        /// </summary>
        private readonly Contexto _contexto;

        public RepAtendChatBot(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Overridden with an empty body, so no id is assigned to obj here.
        /// </summary>
        public override void GeraIdSequenceTenant(AtendChatBot obj)
        {
        }

        /// <summary>
        /// Returns an empty string in place of a sequence name.
        /// </summary>
        public override string Sequence()
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds the unit summary in a single query. Every yes/no flag is computed in SQL as 0 or
        /// 1 and turned into a bool by comparing with 1. Unlike most lookups here, it throws when
        /// the unit is missing instead of returning null.
        /// </summary>
        public RetDadosUcChatBotDTO RecuperarDadosUc(long codigoUc)
        {
            // CortadaFaltaPagto is 1 when the unit's disconnection reason appears in
            // motivo_desligamento with SITUACAO_UC = 1, no access impediment, not technical, and
            // id other than 0. TemAutoLeitura is 1 only for group 'B' with energia_irrigacao = 1
            // and modalidade = 1. For QuedaEnergiaAberta and PossuiDebitos, a scalar subquery with
            // no row gives null, the "> 0" test is not true, and the flag is 0. For example, a
            // unit with no unsettled invoice (motivo_baixa = 0) has a null min(idcodfatura), so
            // PossuiDebitos is 0. The number(9) casts return each flag as a whole number for the
            // == 1 tests below.
            string selecionaDados = string.Format(@"select uc.iduc as CodigoUc,
                                             consumidor.nome as Nome,
                                             consumidor.inscricao as Inscricao,
                                             PKG_FAT.F_TrazEndereco(uc.idrua, uc.numero_endereco) as Endereco,
                                             uc.ligado as Ligada,
                                             cast(case when uc.idmotivodeslig in (select IDMOTIVODESLIG 
                                                                               from motivo_desligamento 
                                                                              where SITUACAO_UC = 1 
                                                                                and IMPEDIMENTO_ACESSO = 'N' 
                                                                                and desligamento_tecnico = 'N'
                                                                                and IDMOTIVODESLIG <> 0) 
                                                then 1 
                                                else 0 
                                             end as number(9)) as CortadaFaltaPagto,
                                             cast(case when  uc.Grupo = ('B') and uc.energia_irrigacao = 1 and uc.modalidade = 1 
                                                then 1
                                                else 0
                                             end as number(9)) as TemAutoLeitura,
                                             cast(case when (select nvl(idsolicitacao,0) 
                                                          from solicitacoes_man_uc 
                                                         where iduc = uc.iduc) > 0 
                                                then 1 
                                                else 0 
                                             end as number(9)) as QuedaEnergiaAberta,
                                             uc.idconsumidor as CodigoConsumidor,
                                             cast(case when (select min(idcodfatura) 
                                                               from fatura 
                                                              where iduc = uc.iduc 
                                                                and idconsumidor = uc.idconsumidor 
                                                                and motivo_baixa = 0 ) > 0 
                                                then 1 
                                                else 0 
                                             end as number(9)) as PossuiDebitos
                                        from uc join
                                             consumidor on(uc.idconsumidor = consumidor.idconsumidor)
                                       where iduc = {0}", codigoUc);
            // Only the first row is used. A missing unit gives null here.
            var data = RepositorioUtils.SqlAlternativeQuery<DadosUcChatBotDTO>(_contexto, selecionaDados).FirstOrDefault();

            if (data is null)
            {
                // A generic Exception with a Portuguese message. Callers must catch it rather than
                // test for null.
                throw new Exception("Codigo de UC não encontrado.");
            }

            // Ligada is true only when the column is exactly "S", so 'N' or any other text gives
            // false.
            return new RetDadosUcChatBotDTO
            {
                CodigoUc = data.CodigoUc,
                Nome = data.Nome,
                Inscricao = data.Inscricao,
                Endereco = data.Endereco,
                Ligada = data.Ligada.Equals("S"),
                CortadaFaltaPagto = data.CortadaFaltaPagto == 1,
                TemAutoLeitura = data.TemAutoLeitura == 1,
                QuedaEnergiaAberta = data.QuedaEnergiaAberta == 1,
                CodigoConsumidor = data.CodigoConsumidor,
                PossuiDebitos = data.PossuiDebitos == 1
            };
        }

        /// <summary>
        /// Lists the invoices still open (motivo_baixa = 0) for this unit and consumer pair. When
        /// none exist it returns an empty list, not null.
        /// </summary>
        public List<DadosFaturaChatBotDTO> RecuperaFaturasEmAberto(long codigoUc, int codigoConsumidor)
        {
            // valor_total is cast to a plain number so it maps to the DTO's ValorTotal column.
            string selectFaturasEmAberto = string.Format(@"select fatura.idcodfatura as CodigoFatura,
                                             numero_fiscal as NumeroDocumento,
                                             vcto as Vencimento,
                                             cast(valor_total as number) as ValorTotal
                                        from fatura      
                                       where iduc = {0}
                                         and idconsumidor = {1}
                                         and motivo_baixa = 0", codigoUc, codigoConsumidor);
            var faturas = _contexto.SqlQuery<DadosFaturaChatBotDTO>(selectFaturasEmAberto);
            // ToList runs the query now, so the caller gets a finished list rather than a deferred
            // query.
            return faturas.ToList();
        }

        /// <summary>
        /// An aggregate with no GROUP BY always yields one row. When no reminder matches, the
        /// result is a DTO with QtdeReavisos 0 and DataCorte 1900-01-01, not null.
        /// </summary>
        public DadosCorteChatBotDTO RecuperarDadosCorte(long codigoUc, int codigoConsumidor)
        {
            // A reminder counts only if it is not cancelled and at least one invoice linked to it
            // through contas_reaviso is still unsettled. The nvl over "select 1 from dual where
            // exists" gives 1 in that case and 0 otherwise. DataCorte is the earliest limite_corte
            // among the counted reminders. For example, two open reminders with cut limits on the
            // 10th and the 20th give QtdeReavisos 2 and the 10th.
            string selectDataCorteAvisado = string.Format(@"select nvl(min(limite_corte),to_date('01/01/1900','dd/mm/yyyy')) as DataCorte,
                                        cast(count(*) as number(9)) as QtdeReavisos
                                   from reaviso
                                  where iduc = {0}
                                    and idconsumidor = {1}
                                    and reaviso.cancelado = 'N'
                                    and nvl((select 1
                                               from dual
                                              where exists(select 1
                                                             from contas_reaviso,
                                                                  fatura
                                                            where fatura.motivo_baixa = 0 
                                                              and fatura.idcodfatura = contas_reaviso.idcodfatura 
                                                              and contas_reaviso.numero_reaviso = reaviso.numero_reaviso)),0) = 1 ", codigoUc, codigoConsumidor);

            var dadosReaviso = _contexto.SqlQuery<DadosCorteChatBotDTO>(selectDataCorteAvisado);
            return dadosReaviso.FirstOrDefault();
        }

        /// <summary>
        /// Returns the EMV QR code text stored for one invoice, or null when fatura_pix has no row
        /// for it.
        /// </summary>
        public DadosPixDTO RecuperarDadosPix(int codigoFatura)
        {
            string selectDadosPix = string.Format(@"select fatura_pix.EMVQRCODE as PixEmvqrcode
                                         from fatura_pix       
                                        where idcodfatura = {0}", codigoFatura);
            var retPix = _contexto.SqlQuery<DadosPixDTO>(selectDadosPix);

            return retPix.FirstOrDefault();
        }

        public DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc)
        {
            // The calendar is resolved from the unit's billing attributes for the current month.
            // Only entries from the start of the current month onward are considered, earliest
            // month first, so the first row is the next reading date.
            // The result is null when the unit has no calendar entry.
            string sql = string.Format(@"select calendario_leitura_mensal.leitura as ProximaLeitura,
                                             cast(uc.leitura_atual_kwh as number)as LeituraAtualKwh
                                        from calendario_leitura_mensal,
                                             uc
                                       where idcalendario = pkg_fat.f_buscacalendariouc (uc.iduc,
                                                                            uc.idgrupofat,
                                                                            uc.idregiao,
                                                                            uc.idbairro,
                                                                            uc.idrota,
                                                                            uc.iddiavencto,
                                                                            TRUNC (SYSDATE, 'mm'),
                                                                            uc.idlocalentrega)
                                        and iduc = {0}                                        
                                        and COMPETENCIA >= TRUNC (SYSDATE, 'mm')
                                      order by COMPETENCIA", codigoUc);
            // TRUNC(SYSDATE, 'mm') uses the database clock. Any day of a month truncates to that
            // month's first day, so an entry for the current month still qualifies on its last
            // day. ORDER BY COMPETENCIA makes FirstOrDefault pick the earliest remaining month.
            return _contexto.SqlQuery<DadosCalendarioLeituraChatBotDTO>(sql).FirstOrDefault();
        }

        /// <summary>
        /// Asks pkg_av.sp_seq_atendchatbot for the next number for the current year and reads it
        /// back from the output parameter. The year is written into the call text as a literal, and
        /// only the result is bound.
        /// </summary>
        public int ProxIdAtendChatBot()
        {
            // Formatting as "yyyy" and parsing back gives the same number as DateTime.Now.Year,
            // taken from the application server's local clock rather than the database's.
            int ano = int.Parse(DateTime.Now.ToString("yyyy"));

            string query = $"call pkg_av.sp_seq_atendchatbot({ano}, :anSeqChatBot)";

            OracleParameter anSeqChatBot = new OracleParameter("anSeqChatBot", OracleDbType.Number)
            {
                Direction = ParameterDirection.Output
            };

            // The output value is filled in only after this call, so anSeqChatBot.Value is read
            // afterwards. The value goes through text into Int32.Parse, which throws
            // OverflowException for a number beyond the int range.
            _contexto.Database.ExecuteSqlRaw(query, anSeqChatBot);

            return Int32.Parse(anSeqChatBot.Value.ToString());
        }

        public DadosUcAtendChatBot RecuperarDadosUcAtendChatBot(long codigoUc)
        {
            // uc.fone is used unless it holds a single space, in which case the mobile number is
            // used. In Oracle comparing a null landline with ' ' is not true, so the result falls to
            // the else branch and returns the mobile number.
            string selecionaDados = string.Format(@"select uc.iduc as CodigoUc,
                                             case 
                                                when uc.fone <> ' ' then uc.fone 
                                                else uc.fone_celular 
                                             end as Fone,
                                             consumidor.nome as Nome
                                        from uc join
                                             consumidor on(uc.idconsumidor = consumidor.idconsumidor)
                                      where iduc = {0}", codigoUc);
            // FirstOrDefault gives null when the unit code does not exist. Callers must check for
            // that, unlike with RecuperarDadosUc.
            return RepositorioUtils.SqlAlternativeQuery<DadosUcAtendChatBot>(_contexto, selecionaDados).FirstOrDefault();
        }

        /// <summary>
        /// Returns the deadline for a pending reconnection (situacao = 0) of the unit. It returns
        /// 1900-01-01 when there is no pending request or when the procedure returns no deadline.
        /// </summary>
        public DateTime CarregarDataPrazoReligacaoEmAberto(long codigoUc)
        {
            // 1900-01-01 is the value callers receive for "no deadline".
            var dataPrazoReligReturn = new DateTime(1900, 1, 1);

            string buscadadosReligacaoPendente = string.Format(@"select data as Data,
                                                  urgencia as Urgencia
                                             from religacoes
                                            where religacoes.iduc = {0}
                                              and religacoes.situacao = 0 ", codigoUc);

            var dadosReligacaoPendente = _contexto.SqlQuery<DadosReligacaoPendenteDTO>(buscadadosReligacaoPendente);
            // Only the first pending row is used. Its Data and Urgencia drive the procedure call
            // and the choice of deadline.
            var dadosReligacaoPendenteRetorno = dadosReligacaoPendente.FirstOrDefault();

            // se for null significa que esta uc nao possui reg pendente pra ligacao nao iremos recuperar dados.
            if (dadosReligacaoPendenteRetorno != null)
            {
                // The procedure computes both a normal and an urgent deadline. Its inputs and
                // outputs are bound by the names in this call text.
                var queryPrazoReliga = $"call pkg_av.sp_prazo_religacao(:anUC, :adDataInicioNormal, :adDataInicioUrgente, :adPrazoReligacaoNormal, :adPrazoReligacaoUrgente)";

                OracleParameter anUC                = new OracleParameter("anUC", OracleDbType.Number, codigoUc, ParameterDirection.Input);
                // The request date is passed as the start date for both the normal and the urgent
                // calculation.
                OracleParameter adDataInicioNormal  = new OracleParameter("adDataInicioNormal", OracleDbType.Date, dadosReligacaoPendenteRetorno.Data, ParameterDirection.Input);
                OracleParameter adDataInicioUrgente = new OracleParameter("adDataInicioUrgente", OracleDbType.Date, dadosReligacaoPendenteRetorno.Data, ParameterDirection.Input);

                OracleParameter adPrazoReligacaoNormal = new OracleParameter("adPrazoReligacaoNormal", OracleDbType.Date)
                {
                    Direction = ParameterDirection.Output
                };

                OracleParameter adPrazoReligacaoUrgente = new OracleParameter("adPrazoReligacaoUrgente", OracleDbType.Date)
                {
                    Direction = ParameterDirection.Output
                };

                // Both deadline outputs are read only after this call completes.
                _contexto.Database.ExecuteSqlRaw(queryPrazoReliga, anUC, adDataInicioNormal, adDataInicioUrgente, adPrazoReligacaoNormal, adPrazoReligacaoUrgente);

                // tratando nulos
                adPrazoReligacaoNormal.Value  = DBNull.Value.Equals(adPrazoReligacaoNormal.Value) ? new DateTime(1900, 1, 1) : adPrazoReligacaoNormal.Value;
                adPrazoReligacaoUrgente.Value = DBNull.Value.Equals(adPrazoReligacaoUrgente.Value) ? new DateTime(1900, 1, 1) : adPrazoReligacaoUrgente.Value;

                // Exactly "S" selects the urgent deadline. Any other value, including null, falls
                // to the normal one. For example, Urgencia "N" returns adPrazoReligacaoNormal, or
                // 1900-01-01 if that came back null.
                if (dadosReligacaoPendenteRetorno.Urgencia == "S")
                {
                    dataPrazoReligReturn = Convert.ToDateTime(adPrazoReligacaoUrgente.Value);
                }
                else
                {
                    dataPrazoReligReturn = Convert.ToDateTime(adPrazoReligacaoNormal.Value);
                }
            }

            return dataPrazoReligReturn;
        }

        /// <summary>
        /// Asks pkg_av.sp_autorizada_relig_confianca whether the unit may be reconnected "em
        /// confiança", and passes on its message. No database row is read directly.
        /// </summary>
        public PermiteReligacoesDTO PermiteReligacoes(long codigoUc)
        {
            var retReligConf = new PermiteReligacoesDTO();

            var queryPermReliga = $"call pkg_av.sp_autorizada_relig_confianca(:anUC, :acAutorizada, :avMsg)";
            OracleParameter anUC = new OracleParameter("anUC", OracleDbType.Number, codigoUc, ParameterDirection.Input);
            
            OracleParameter acAutorizada = new OracleParameter("acAutorizada", OracleDbType.Char)
            {
                Direction = ParameterDirection.Output
            };
            OracleParameter avMsg = new OracleParameter("avMsg", OracleDbType.VarChar)
            {
                Direction = ParameterDirection.Output
            };

            _contexto.Database.ExecuteSqlRaw(queryPermReliga, anUC, acAutorizada, avMsg);

            // tratando nulos
            acAutorizada.Value  = DBNull.Value.Equals(acAutorizada.Value) ? 'N' : acAutorizada.Value;
            avMsg.Value         = DBNull.Value.Equals(avMsg.Value) ? ' ' : avMsg.Value;

            // Convert.ToString turns the char or string output into text. Only "S" gives true, so
            // the 'N' default above gives false.
            retReligConf.UcPodeReligarEmConfianca = Convert.ToString(acAutorizada.Value) == "S";
            retReligConf.Msg                      = Convert.ToString(avMsg.Value);

            return retReligConf;
        }

        /// <summary>
        /// Fetches the normal and urgent reconnection prices and deadlines in one call to
        /// pkg_av.sp_dados_religacao.
        /// </summary>
        public DadosReligacaoDTO CarregarDadosReligacao(long codigoUc)
        {
            var retDadosReligDto = new DadosReligacaoDTO();

            var queryCarregaDadosReligacao = $"call pkg_av.sp_dados_religacao(:anUC, :anValorReligacaoNormal, :anValorReligacaoUrgente, :adPrazoReligacaoNormal, :adPrazoReligacaoUrgente)";

            OracleParameter anUC = new OracleParameter("anUC", OracleDbType.Number, codigoUc, ParameterDirection.Input);

            OracleParameter anValorReligacaoNormal = new OracleParameter("anValorReligacaoNormal", OracleDbType.Number)
            {
                Direction = ParameterDirection.Output
            };
            OracleParameter anValorReligacaoUrgente = new OracleParameter("anValorReligacaoUrgente", OracleDbType.Number)
            {
                Direction = ParameterDirection.Output
            };
            OracleParameter adPrazoReligacaoNormal = new OracleParameter("adPrazoReligacaoNormal", OracleDbType.Date)
            {
                Direction = ParameterDirection.Output
            };
            OracleParameter adPrazoReligacaoUrgente = new OracleParameter("adPrazoReligacaoUrgente", OracleDbType.Date)
            {
                Direction = ParameterDirection.Output
            };

            _contexto.Database.ExecuteSqlRaw(
                queryCarregaDadosReligacao,
                anUC, anValorReligacaoNormal,
                anValorReligacaoUrgente,
                adPrazoReligacaoNormal,
                adPrazoReligacaoUrgente);

            // tratando nulos
            anValorReligacaoNormal.Value      = DBNull.Value.Equals(anValorReligacaoNormal.Value) ? 0.00m : anValorReligacaoNormal.Value;
            anValorReligacaoUrgente.Value     = DBNull.Value.Equals(anValorReligacaoUrgente.Value) ? 0.00m : anValorReligacaoUrgente.Value;
            adPrazoReligacaoNormal.Value      = DBNull.Value.Equals(adPrazoReligacaoNormal.Value) ? new DateTime(1900, 1, 1) : adPrazoReligacaoNormal.Value;
            adPrazoReligacaoUrgente.Value     = DBNull.Value.Equals(adPrazoReligacaoUrgente.Value) ? new DateTime(1900, 1, 1) : adPrazoReligacaoUrgente.Value;

            // Convert.ToDecimal and Convert.ToDateTime turn the provider's output values into the
            // DTO's types. This works because the null cases were replaced just above.
            retDadosReligDto.ValorReligacaoNormal      = Convert.ToDecimal(anValorReligacaoNormal.Value);
            retDadosReligDto.ValorReligacaoUrgencia    = Convert.ToDecimal(anValorReligacaoUrgente.Value);
            retDadosReligDto.DataPrazoReligacaoNormal  = Convert.ToDateTime(adPrazoReligacaoNormal.Value); 
            retDadosReligDto.DataPrazoReligacaoUrgencia= Convert.ToDateTime(adPrazoReligacaoUrgente.Value);

            return retDadosReligDto;
        }

        /// <summary>
        /// Creates a reconnection process through pkg_av.sp_gera_processo_religacao and returns the
        /// new process number from anProcesso. That number is the key that
        /// BuscaDadosServicoGeradoReligacaoChatBot looks up.
        /// </summary>
        public int GerarReligacaoChatBot(GeraReligacaoChatBotDTO dto)
        {
            string query = $@"call pkg_av.sp_gera_processo_religacao(:anEquipeWeb,
                                                                             :anUC,
                                                                             :adDataHora,
                                                                             :anTipoReligacao,
                                                                             :anProcesso,
                                                                             :acEhConfianca,
                                                                             :avObservacao)";

            OracleParameter anUC = new OracleParameter("anUC", OracleDbType.Number, dto.CodigoUc, ParameterDirection.Input);
            OracleParameter anEquipeWeb = new OracleParameter("anEquipeWeb", OracleDbType.Number, dto.CodigoEquipeAtendimentoWeb, ParameterDirection.Input);
            // The date and time of DataHoraGeracao are sent as a DateTime.
            OracleParameter adDataHora = new OracleParameter("adDataHora", OracleDbType.Date, dto.DataHoraGeracao, ParameterDirection.Input);
            // The number sent is whatever dto.TipoReligacao.GetHashCode() returns. For an
            // int-backed enum, that is its numeric value.
            OracleParameter anTipoReligacao = new OracleParameter("anTipoReligacao", OracleDbType.Number, dto.TipoReligacao.GetHashCode(), ParameterDirection.Input);
            OracleParameter anProcesso = new OracleParameter("anProcesso", OracleDbType.Number)
            {
                Direction = ParameterDirection.Output
            };
            // LigacaoEmConfianca is sent as a CHAR input.
            OracleParameter acEhConfianca = new OracleParameter("acEhConfianca", OracleDbType.Char, dto.LigacaoEmConfianca, ParameterDirection.Input);
            OracleParameter avObservacao = new OracleParameter("avObservacao", OracleDbType.VarChar, dto.Observacao, ParameterDirection.Input);

            // This list is not in the same order as the placeholders in the call text (anUC comes
            // before anEquipeWeb here). Each parameter carries the placeholder name it belongs to.
            _contexto.Database.ExecuteSqlRaw(query,
                anUC,
                anEquipeWeb,
                adDataHora,
                anTipoReligacao,
                anProcesso,
                acEhConfianca,
                avObservacao);

            // The process number is available only after ExecuteSqlRaw has returned.
            return Convert.ToInt32(anProcesso.Value);
        }

        /// <summary>
        /// Finds the service request created for a process, such as the one returned by
        /// GerarReligacaoChatBot. It returns the first match, or null when none exists.
        /// </summary>
        public DadosServicoGeradoReligacaoChatBotDTO BuscaDadosServicoGeradoReligacaoChatBot(int codigoProcesso)
        {
            string queryDadosServicoGeradoReliga = string.Format(@"select idsolicitacao as CodigoSolicitacao,
                                             idservico as CodigoServico
                                        from solicitacoes        
                                       where solicitacoes.idprocesso =  {0}", codigoProcesso);
            return _contexto.SqlQuery<DadosServicoGeradoReligacaoChatBotDTO>(queryDadosServicoGeradoReliga).FirstOrDefault();
        }

        /// <summary>
        /// Returns the consumer's code, name and registration for the unit, or null when the unit
        /// is not found.
        /// </summary>
        public BuscaDadosConsumidorDTO BuscaDadosConsumidorParaReligacao(long codigoUc)
        {
            string queryDadosConsumidor = string.Format(@"select consumidor.idconsumidor as CodigoConsumidor,
                                             consumidor.nome as Nome,
                                             consumidor.inscricao as Inscricao
                                        from uc join
                                             consumidor on (uc.idconsumidor = consumidor.idconsumidor)
                                       where uc.iduc = {0}", codigoUc);
            return _contexto.SqlQuery<BuscaDadosConsumidorDTO>(queryDadosConsumidor).FirstOrDefault();
        }

        /// <summary>
        /// Gathers the consumer's identity and a delivery address. When uc.end_fatura is 'S',
        /// street, neighborhood, city, postcode and state all come from uc_entrega. Otherwise
        /// street comes from pkg_fat.f_trazendereco(uc.iduc), neighborhood from bairros (matched on
        /// idbairro and idregiao), city and state from regiao joined to cidades, and postcode from
        /// uc.cep. Each of the five columns repeats the same end_fatura test, so all of them come
        /// from the same source. For example, end_fatura 'N' never reads uc_entrega.
        /// </summary>
        public DadosParaFlexPagDTO RecuperaDadosFlexPag(long codigoUc)
        {
            string selectDadosParaFlexPag = string.Format(@"select consumidor.nome as Nome,
                                             consumidor.tipo_inscricao as TipoInscricao,
                                             consumidor.inscricao as Inscricao,
                                             consumidor.data_nascimento as DataNascimento,
                                             consumidor.email as Email,
                                             case when uc.end_fatura = 'S'
                                                then (select endereco 
                                                        from uc_entrega 
                                                       where uc_entrega.iduc = uc.iduc)
                                                else pkg_fat.f_trazendereco (uc.iduc)
                                             end as EnderecoEnt,
                                             case when uc.end_fatura = 'S'
                                                then (select bairro 
                                                        from uc_entrega 
                                                       where uc_entrega.iduc = uc.iduc)
                                                else (select nome 
                                                        from bairros 
                                                       where bairros.idbairro = uc.idbairro 
                                                         and bairros.idregiao = uc.idregiao)
                                             end as BairroEnt,
                                             case when uc.end_fatura = 'S'
                                                then (select cidade 
                                                        from uc_entrega 
                                                       where uc_entrega.iduc = uc.iduc)
                                                else (select cidades.nome 
                                                        from regiao, cidades
                                                       where regiao.idcidade = cidades.idcidade
                                                         and regiao.idregiao = uc.idregiao)
                                             end as CidadeEnt,
                                             case when uc.end_fatura = 'S'
                                                then (select cep 
                                                        from uc_entrega 
                                                       where uc_entrega.iduc = uc.iduc)
                                                else uc.cep
                                             end as CepEnt,
                                             case when uc.end_fatura = 'S'
                                                then (select uf
                                                        from uc_entrega
                                                       where uc_entrega.iduc = uc.iduc)
                                                else (select cidades.uf
                                                        from regiao, cidades
                                                       where regiao.idcidade = cidades.idcidade
                                                         and regiao.idregiao = uc.idregiao)
                                             end as UfEnt,
                                             uc.numero_endereco as NumeroEndereco
                                        from uc join
                                             consumidor on(uc.idconsumidor = consumidor.idconsumidor)
                                      where iduc = {0}", codigoUc);
            // Null when the unit is not found.
            return _contexto.SqlQuery<DadosParaFlexPagDTO>(selectDadosParaFlexPag).FirstOrDefault();

        }

        /// <summary>
        /// Reads the web service-post and web-team codes from the param_atendimento row whose
        /// idparametros is 1. It returns null if that row is missing.
        /// </summary>
        public DadosEquipePostoAtendimentoWeb BuscaDadosEquipePostoAtendimentoWeb()
        {
            string selectDadosEquipePostoAtendim = @"select idpostoatendimento_web as CodigoPostoAtendimentoWeb,
                                             idequipe_web as CodigoEquipeWeb
                                        from param_atendimento
                                       where param_atendimento.idparametros = 1";
            return RepositorioUtils.SqlAlternativeQuery<DadosEquipePostoAtendimentoWeb>(_contexto, selectDadosEquipePostoAtendim).FirstOrDefault();
        }

        /// <summary>
        /// Inserts one row linking a chatbot session number to an attendance number. Both ints are
        /// written straight into the statement text, and the insert runs through
        /// MultiBancoRepositorioBase.Executar.
        /// </summary>
        public void VincularChatBotAtendWeb(int codigoAtendChatbot, int codigoAtendimento)
        {
            string queryVinculacao = $"insert into crm_atend_chatbot_web (idatend_chatbot, IDATENDIMENTO) values ({codigoAtendChatbot}, {codigoAtendimento})";
            MultiBancoRepositorioBase.Executar(_contexto, queryVinculacao);
        }

        /// <summary>
        /// Registers an attendance through pkg_av.sp_insere_atendimento with twenty inputs taken
        /// from the DTO. It returns the new attendance number from the single output,
        /// anatendimento. The parameter names, including asserico_sem_uc, must match the
        /// placeholders in the call text.
        /// </summary>
        public int InsereAtendimentoChatBot(InsereAtendimentoChatBotDTO dto)
        {
            string query = $@"call pkg_av.sp_insere_atendimento(:aniduc, 
                                                                        :anclassificacao,
                                                                        :ansubclassificacao, 
                                                                        :andetalhe,
                                                                        :asgera_servico, 
                                                                        :anservico, 
                                                                        :asdescricao, 
                                                                        :asprocedente,
                                                                        :ansolicitacao_origem, 
                                                                        :anorigem, 
                                                                        :ansolicitacao, 
                                                                        :anprocesso,
                                                                        :anconsumidor,
                                                                        :asrequerente, 
                                                                        :asinscricao_requerente, 
                                                                        :asfone_requerente,
                                                                        :asserico_sem_uc, 
                                                                        :anpostoatendimento, 
                                                                        :adtinicial,
                                                                        :adtfinal, 
                                                                        :anatendimento)";

            OracleParameter aniduc = new OracleParameter("aniduc", OracleDbType.Number, dto.CodigoUc, ParameterDirection.Input);
            OracleParameter anclassificacao = new OracleParameter("anclassificacao", OracleDbType.Number, dto.CodigoClassificacao, ParameterDirection.Input);
            OracleParameter ansubclassificacao = new OracleParameter("ansubclassificacao", OracleDbType.Number, dto.CodigoSubClassificacao, ParameterDirection.Input);
            OracleParameter andetalhe = new OracleParameter("andetalhe", OracleDbType.Number, dto.Detalhe, ParameterDirection.Input);
            // GeraServico is sent as a CHAR input, while the other flag-like fields below are sent
            // as VARCHAR.
            OracleParameter asgera_servico = new OracleParameter("asgera_servico", OracleDbType.Char, dto.GeraServico, ParameterDirection.Input);
            OracleParameter anservico = new OracleParameter("anservico", OracleDbType.Number, dto.CodigoServico, ParameterDirection.Input);
            OracleParameter asdescricao = new OracleParameter("asdescricao", OracleDbType.VarChar, dto.Descricao, ParameterDirection.Input);
            OracleParameter asprocedente = new OracleParameter("asprocedente", OracleDbType.VarChar, dto.Procedente, ParameterDirection.Input);
            OracleParameter ansolicitacao_origem = new OracleParameter("ansolicitacao_origem", OracleDbType.Number, dto.CodigoSolicitacaoOrigem, ParameterDirection.Input);
            OracleParameter anorigem = new OracleParameter("anorigem", OracleDbType.Number, dto.Origem, ParameterDirection.Input);
            OracleParameter ansolicitacao = new OracleParameter("ansolicitacao", OracleDbType.Number, dto.CodigoSolicitacao, ParameterDirection.Input);
            OracleParameter anprocesso = new OracleParameter("anprocesso", OracleDbType.Number, dto.CodigoProcesso, ParameterDirection.Input);
            OracleParameter anconsumidor = new OracleParameter("anconsumidor", OracleDbType.Number, dto.CodigoConsumidor, ParameterDirection.Input);
            OracleParameter asrequerente = new OracleParameter("asrequerente", OracleDbType.VarChar, dto.Requerente, ParameterDirection.Input);
            OracleParameter asinscricao_requerente = new OracleParameter("asinscricao_requerente", OracleDbType.VarChar, dto.InscricaoRequerente, ParameterDirection.Input);
            OracleParameter asfone_requerente = new OracleParameter("asfone_requerente", OracleDbType.VarChar, dto.FoneRequerente, ParameterDirection.Input);
            OracleParameter asserico_sem_uc = new OracleParameter("asserico_sem_uc", OracleDbType.VarChar, dto.ServicoSemUC, ParameterDirection.Input);
            OracleParameter anpostoatendimento = new OracleParameter("anpostoatendimento", OracleDbType.Number, dto.CodigoPostoAtendimento, ParameterDirection.Input);
            // Both dates are sent as DateTime values, with their time of day.
            OracleParameter adtinicial = new OracleParameter("adtinicial", OracleDbType.Date, dto.DataInicial, ParameterDirection.Input);
            OracleParameter adtfinal = new OracleParameter("adtfinal", OracleDbType.Date, dto.DataFinal, ParameterDirection.Input);

            OracleParameter anatendimento = new OracleParameter("anatendimento", OracleDbType.Number)
            {
                Direction = ParameterDirection.Output
            };

            // This list follows the same order as the placeholders in the call text, and the
            // output parameter comes last.
            _contexto.Database.ExecuteSqlRaw(query, aniduc,
                anclassificacao,
                ansubclassificacao,
                andetalhe,
                asgera_servico,
                anservico,
                asdescricao,
                asprocedente,
                ansolicitacao_origem,
                anorigem,
                ansolicitacao,
                anprocesso,
                anconsumidor,
                asrequerente,
                asinscricao_requerente,
                asfone_requerente,
                asserico_sem_uc,
                anpostoatendimento,
                adtinicial,
                adtfinal,
                anatendimento);

            // The attendance number is read from the output parameter once the call has returned.
            return Convert.ToInt32(anatendimento.Value);
        }

        /// <summary>
        /// Finds the unit's latest regular invoice. The invoice must come from a calculation with
        /// tipo_calculo = 1, must not be rectified or rebilled, and must have a fiscal number. Its
        /// ano_mes must equal the highest ano_mes meeting the same filters, where the subquery
        /// applies tipo_calculo to fatura itself. For example, if qualifying invoices exist for two
        /// months, only those of the higher ano_mes remain, and the first of them is returned. The
        /// left join to fatura_pix keeps invoices with or without a PIX row. The result is null
        /// when nothing qualifies.
        /// </summary>
        public CodigoUltimaFaturaDTO RecuperarUltimaFaturaUc(long codigoUc, int codigoConsumidor)
        {
            var query = $@"select fatura.idcodfatura as CodigoFatura
                                        from fatura left join
                                             fatura_pix on(fatura.idcodfatura = fatura_pix.idcodfatura) join  
                                             calculo_dados on (fatura.idcalculo = calculo_dados.idcalculo)   
                                       where calculo_dados.tipo_calculo = 1
                                         and fatura.iduc = {codigoUc}
                                         and fatura.idconsumidor = {codigoConsumidor}
                                         and fatura.retificado = 'N' 
                                         and fatura.refaturamento = 0 
                                         and fatura.numero_fiscal <> 0
                                         and fatura.ano_mes = (select max(ano_mes) 
                                                                 from fatura f 
                                                                where f.iduc = fatura.iduc
                                                                  and f.idconsumidor = fatura.idconsumidor 
                                                                  and f.tipo_calculo = 1
                                                                  and f.retificado = 'N' 
                                                                  and f.refaturamento = 0
                                                                  and f.numero_fiscal <> 0)";
            return _contexto.SqlQuery<CodigoUltimaFaturaDTO>(query).FirstOrDefault();
        }
    }
}
