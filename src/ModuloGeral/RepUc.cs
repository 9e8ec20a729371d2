/*
 * Reads and writes Oracle tables for the Uc entity through one Contexto. Most methods build SQL
 * text with the values interpolated directly, then run it through DbContextHelper.SqlQuery,
 * RepositorioUtils.SqlAlternativeQuery or MultiBancoRepositorioBase.Executar;
 * InsereSolicitacaoCrmSolicitacoes alone binds OracleParameter objects and reads output values
 * back. Text values go through Escapar, which doubles single quotes, before they are placed
 * between quotes. RecuperarServicosSolicitados first collects atendimento ids through
 * RecuperarAtendimentosServicosSolicitados, then loads, filters and pages their details, appends
 * rows from BuscaSolicitacoesFornecimento and BuscaSolicitacoesTrocaTitularidade, and counts
 * totals. The update methods that take CodigoAtendimentoPai call TrazDataInicialAtendimento before
 * composing their UPDATE, and SalvarAvUc reads, writes and reads again through RecuperarAvUc.
 */
using Dominio;
using Dominio.ModuloGeral;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Repositorio.Infra;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Seldavio.NetCore.Repositorio.Base.Infra;
using Seldavio.NetCore.Repositorio.Base;

namespace Repositorio.ModuloGeral
{
    /// <summary>
    /// Repository for Dominio.ModuloGeral.Uc that adds query and update methods on top of
    /// RepConLong. Every method goes to the database on each call, and nothing is kept between
    /// calls except the context reference.
    /// </summary>
    public class RepUc : RepConLong<Dominio.ModuloGeral.Uc>, IRepUc
    {
        /// <summary>
        /// The same context instance that is handed to the base class; it is kept here because the
        /// raw SQL helpers and Database.ExecuteSqlRaw take it directly.
        /// </summary>
        private readonly Seldavio.NetCore.Repositorio.Base.Contextos.Contexto _contexto;

        /// <summary>
        /// Gives the context to the base class and also stores it, so the inherited members and the
        /// raw SQL in this class work on the same context instance.
        /// </summary>
        public RepUc(Seldavio.NetCore.Repositorio.Base.Contextos.Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Turns any value into text with ToString and doubles every single quote, so the result
        /// can sit inside a SQL string literal: ab'c becomes ab''c. Null input, or a ToString that
        /// returns null, gives null, which string interpolation renders as nothing. A caller
        /// writing '{Escapar(x)}' then sends '' to Oracle, and Oracle treats '' as NULL. Non-string
        /// values are formatted by their own ToString, which for numbers uses the current culture.
        /// </summary>
        private static string Escapar(object valor)
        {
            return valor?.ToString()?.Replace("'", "''");
        }

        /// <summary>
        /// Lists the atendimento records tied to dto.Inscricao, optionally narrowed to
        /// dto.CodigoUc, filtered by Status and paged. When no CodigoUc is given, it also adds the
        /// request rows from BuscaSolicitacoesFornecimento and BuscaSolicitacoesTrocaTitularidade.
        /// Total and Pendentes are computed over the unpaged rows, so a page of 10 rows can report
        /// a Total of 57.
        /// </summary>
        public RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto)
        {
            // The id query is a UNION, so each id appears at most once. Only CodigoAtendimento is
            // kept, and it is joined below into an IN list.
            var codigosAtendimentos = RecuperarAtendimentosServicosSolicitados(dto).Select(x => x.CodigoAtendimento).ToList();

            // Holds the current page, or every row when paging is off. This is the list the caller
            // receives as ListaRetServicosDto.
            var listaRetServicosDTos = new List<RetServicosDTO>();
            // Collects every filtered row before paging, so the counts computed at the end are not
            // limited to one page.
            var listaTodosServicos = new List<RetServicosDTO>();
            
            // Skips the detail query when no ids were found, because joining an empty list would
            // produce IN (), which Oracle rejects. In that case the result holds only the request
            // rows added further down, or nothing at all when CodigoUc is set.
            if (codigosAtendimentos.Any())
            {

                // The inner select builds one row per atendimento. nome_servico shows the
                // class-level name alone when it equals the detailed name, otherwise "class -
                // detailed", so names X and Y give "X - Y". requerente falls back from the typed
                // text to the name of the Uc's consumer, then to the record's own consumer, then
                // to a single space; endereco follows the same iduc-then-idconsumidor order. The
                // outer select uses f_traz_nome_class_tipologia's name whenever tiposervico is
                // set. Status keeps the raw procedente code, while DescricaoStatus maps C, D, N
                // and S to labels.
                string sql = $@"select cast(tipo_servico_solicitado as number(9)) as TipoServicoSolicitado,
                                              cast(idservico as number(9)) as CodigoServico,
                                              case 
                                                 when tiposervico is null then nome_servico 
                                                 else NomeServico 
                                              end NomeServico,    
                                              data_Abertura as DataAbertura,
                                              status as Status,
                                              descricao_status as DescricaoStatus,
                                              previsao_conclusao as PrevisaoConclusao,
                                              iduc as CodigoUc,
                                              idconsumidor as CodigoConsumidor,
                                              cast(idatendimento as number(9)) as CodigoAtendimento,
                                              requerente as Requerente,
                                              endereco as Endereco,
                                              descricao as Descricao,
                                              idtipologia as CodigoTipologia,
                                              SUBCLASSIFICACAO as Subclassificacao,
                                              tiposervico as TipoServico
                                         from (SELECT 1 as tipo_servico_solicitado,
                                                      atendimento.idatendimento as idservico,
                                                      case
                                                         when f_traz_nome_class_callcenter (classificacao,
                                                                                            0,
                                                                                            0,
                                                                                            0) = f_traz_nome_class_callcenter (classificacao,
                                                                                                                               subclassificacao,
                                                                                                                               atendimento.detalhe,
                                                                                                                               idtipologia) then f_traz_nome_class_callcenter (classificacao,
                                                                                                                                                                               0,
                                                                                                                                                                               0,
                                                                                                                                                                               0)
                                                         else f_traz_nome_class_callcenter (classificacao,
                                                                                            0,
                                                                                            0,
                                                                                            0) || ' - ' || f_traz_nome_class_callcenter (classificacao,
                                                                                                                                         subclassificacao,
                                                                                                                                         atendimento.detalhe,
                                                                                                                                         idtipologia)
                                                      end as nome_servico,
                                                      atendimento.data_inicial as data_Abertura,
                                                      atendimento.procedente as status,
                                                      case
                                                         when procedente = 'C' then 'Cancelado'
                                                         when procedente = 'D' then 'Não analisado'
                                                         when procedente = 'N' then 'Improcedente'
                                                         when procedente = 'S' then 'Procedente'
                                                         else 'Não se aplica'
                                                      end descricao_status,
                                                      atendimento.data_limite_solucao as previsao_conclusao,
                                                      atendimento.iduc,
                                                      atendimento.idconsumidor,
                                                      atendimento.idatendimento,
                                                      case
                                                         when nvl(trim(atendimento.requerente), ' ') <> ' ' then atendimento.requerente
                                                         when atendimento.iduc is not null and atendimento.iduc > 0 then (select consumidor.nome
                                                                                                                            from consumidor,
                                                                                                                                 uc
                                                                                                                           where consumidor.idconsumidor = uc.idconsumidor
                                                                                                                             and uc.iduc = atendimento.iduc)
                                                         when atendimento.idconsumidor is not null and atendimento.idconsumidor > 0 then (select consumidor.nome
                                                                                                                                            from consumidor
                                                                                                                                           where consumidor.idconsumidor = atendimento.idconsumidor)
                                                         else ' '
                                                      end requerente,
                                                      case
                                                         when atendimento.iduc is not null and atendimento.iduc > 0 then PKG_FAT.F_TrazEndereco(atendimento.iduc)
                                                         when atendimento.idconsumidor is not null and atendimento.idconsumidor > 0 then PKG_FAT.F_TrazEndereco_Cons(atendimento.idconsumidor)
                                                         else ' '
                                                      end endereco,
                                                      atendimento.descricao as descricao,
                                                      ATENDIMENTO.idtipologia,
                                                      ATENDIMENTO.SUBCLASSIFICACAO,
                                                      atendimento.idtipo_servico as tiposervico,
                                                      f_traz_nome_class_tipologia(idtipologia, idtipo_servico) as NomeServico
                                                 FROM atendimento
                                                WHERE atendimento.idatendimento IN ({string.Join(",", codigosAtendimentos)}))";

                // This text is appended after the closing parenthesis of the inner select, so its
                // conditions test the outer columns such as status.
                string filtroAdicional = string.Empty;

                if (!string.IsNullOrEmpty(dto.Status)) {
                    // Picks " where " for the first condition and " and " for later ones; with the
                    // single Status condition present, " where " is what gets written.
                    filtroAdicional += string.IsNullOrEmpty(filtroAdicional) ? " where " : " and ";
                    // status here is the raw procedente code, so dto.Status must be a code such as
                    // S or N, not a label such as Procedente. A null or empty Status adds no
                    // filter.
                    filtroAdicional += $"status = '{Escapar(dto.Status)}'";
                }

                // Sorting newest first happens before Skip and Take, so page 1 holds the most
                // recent records.
                IQueryable<RetServicosDTO> consulta = DbContextHelper.SqlQuery<RetServicosDTO>(_contexto, sql + filtroAdicional).OrderByDescending(x => x.DataAbertura).AsQueryable();
                // Copies the full filtered and sorted set before paging narrows consulta; this
                // copy is what feeds Total and Pendentes.
                listaTodosServicos.AddRange(consulta);

                // Paging applies only when both Pagina and LimitePagina are set; if either is
                // missing, every row is returned.
                if (dto.Pagina.HasValue)
                {
                    if (dto.LimitePagina.HasValue)
                    {
                        // Pagina counts from 1. Pagina 3 with LimitePagina 10 skips 20 rows and
                        // takes rows 21 to 30, while Pagina 1 skips none.
                        consulta = consulta.Skip((dto.Pagina.Value - 1) * dto.LimitePagina.Value).Take(dto.LimitePagina.Value);
                    }
                }
                
                // Materializes the page; from here on the list is in-memory data.
                listaRetServicosDTos = consulta.ToList();
            }

            // With no CodigoUc, the two request kinds are looked up by inscricao and added after
            // paging. They are therefore not paged and are appended to whichever page was chosen.
            // These lookups also run when no atendimento ids were found. When CodigoUc is set,
            // they are left out entirely.
            if (!dto.CodigoUc.HasValue)
            {
                listaRetServicosDTos.AddRange(BuscaSolicitacoesFornecimento(dto.Inscricao));
                listaRetServicosDTos.AddRange(BuscaSolicitacoesTrocaTitularidade(dto.Inscricao));
            }

            // Re-sorts the merged list newest first, because the appended request rows arrive in
            // database order.
            listaRetServicosDTos = listaRetServicosDTos.OrderByDescending(x => x.DataAbertura).ToList();

            // Total and Pendentes count every ticket, not only the page's, plus the requests added above.
            listaTodosServicos = listaTodosServicos.Union(listaRetServicosDTos).ToList();
            // Total counts the union of every filtered atendimento row and every appended request
            // row.
            int total = listaTodosServicos.Count();
            // A row counts as pending unless its status is one of the closed codes C, N or X from
            // atendimento.procedente, or one of the labels Cancelado, Não se aplica or Reprovado
            // produced by the two request queries. Codes D and S, and the labels Solicitado, Em
            // análise and Aprovado, all count as pending. For example, statuses S, C, Solicitado
            // and Reprovado give Pendentes 2.
            int pendentes = listaTodosServicos.Where(p => p.Status != "C" && p.Status != "N" && p.Status != "X" && p.Status != "Cancelado" && p.Status != "Não se aplica" && p.Status != "Reprovado").Count();

            return new RetServicosSolicitadosDTO
            {
                ListaRetServicosDto = listaRetServicosDTos,
                Total = total,
                Pendentes = pendentes
            };
        }

        /// <summary>
        /// Lists the non-cancelled child atendimento records of atendimentoPai, newest first, in
        /// the same RetServicosDTO shape as RecuperarServicosSolicitados. There is no paging, no
        /// status filter and no extra request rows. Total is the row count, and Pendentes is
        /// counted against its own set of closed statuses.
        /// </summary>
        public RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai)
        {
            // Uses the same inner columns as RecuperarServicosSolicitados, except that NomeServico
            // is always the classification-based name. The uc(+) outer join keeps atendimento rows
            // whose iduc has no uc row, and no uc column is selected. Rows with procedente C are
            // dropped in SQL, before any counting.
            string sql = $@"select cast(tipo_servico_solicitado as number(9)) as TipoServicoSolicitado,
                                              cast(idservico as number(9)) as CodigoServico,
                                              nome_servico as NomeServico,
                                              data_Abertura as DataAbertura,
                                              status as Status,
                                              descricao_status as DescricaoStatus,
                                              previsao_conclusao as PrevisaoConclusao,
                                              iduc as CodigoUc,
                                              idconsumidor as CodigoConsumidor,
                                              cast(idatendimento as number(9)) as CodigoAtendimento,
                                              requerente as Requerente,
                                              endereco as Endereco,
                                              descricao as Descricao,
                                              idtipologia as CodigoTipologia,
                                              SUBCLASSIFICACAO as Subclassificacao,
                                              tiposervico as TipoServico
                                         from (SELECT 1 as tipo_servico_solicitado,
                                                      atendimento.idatendimento as idservico,
                                                      case
                                                         when f_traz_nome_class_callcenter (classificacao,
                                                                                            0,
                                                                                            0,
                                                                                            0) = f_traz_nome_class_callcenter (classificacao,
                                                                                                                               subclassificacao,
                                                                                                                               detalhe,
                                                                                                                               idtipologia) then f_traz_nome_class_callcenter (classificacao,
                                                                                                                                                                               0,
                                                                                                                                                                               0,
                                                                                                                                                                               0)
                                                         else f_traz_nome_class_callcenter (classificacao,
                                                                                            0,
                                                                                            0,
                                                                                            0) || ' - ' || f_traz_nome_class_callcenter (classificacao,
                                                                                                                                         subclassificacao,
                                                                                                                                         detalhe,
                                                                                                                                         idtipologia)
                                                      end as nome_servico,
                                                      atendimento.data_inicial as data_Abertura,
                                                      atendimento.procedente as status,
                                                      case
                                                         when procedente = 'C' then 'Cancelado'
                                                         when procedente = 'D' then 'Não analisado'
                                                         when procedente = 'N' then 'Improcedente'
                                                         when procedente = 'S' then 'Procedente'
                                                         else 'Não se aplica'
                                                      end descricao_status,
                                                      atendimento.data_limite_solucao as previsao_conclusao,
                                                      atendimento.iduc,
                                                      atendimento.idconsumidor,
                                                      atendimento.idatendimento,
                                                      case
                                                         when nvl(trim(atendimento.requerente), ' ') <> ' ' then atendimento.requerente
                                                         when atendimento.iduc is not null and atendimento.iduc > 0 then (select consumidor.nome
                                                                                                                            from consumidor,
                                                                                                                                 uc
                                                                                                                           where consumidor.idconsumidor = uc.idconsumidor
                                                                                                                             and uc.iduc = atendimento.iduc)
                                                         when atendimento.idconsumidor is not null and atendimento.idconsumidor > 0 then (select consumidor.nome
                                                                                                                                            from consumidor
                                                                                                                                           where consumidor.idconsumidor = atendimento.idconsumidor)
                                                         else ' '
                                                      end requerente,
                                                      case
                                                         when atendimento.iduc is not null and atendimento.iduc > 0 then PKG_FAT.F_TrazEndereco(atendimento.iduc)
                                                         when atendimento.idconsumidor is not null and atendimento.idconsumidor > 0 then PKG_FAT.F_TrazEndereco_Cons(atendimento.idconsumidor)
                                                         else ' '
                                                      end endereco,
                                                      atendimento.descricao as descricao,
                                                      ATENDIMENTO.idtipologia,
                                                      ATENDIMENTO.SUBCLASSIFICACAO,
                                                      atendimento.idtipo_servico as tiposervico 
                                                 FROM atendimento,
                                                      uc
                                                WHERE atendimento.iduc = uc.iduc(+)
                                                  and atendimento.procedente <> 'C'
                                                  and atendimento.idatendimento_pai = {atendimentoPai})";

            // Rows are ordered by opening date, newest first.
            var listaRetServicosDTos = DbContextHelper.SqlQuery<RetServicosDTO>(_contexto, sql).OrderByDescending(x => x.DataAbertura).ToList();

            // Total counts every child row returned, because this method does no paging.
            int total = listaRetServicosDTos.Count();

            // Starts at zero, so a parent with no children yields Total 0 and Pendentes 0.
            int pendentes = 0;

            foreach (var item in listaRetServicosDTos.ToList())
            {
                // The closed statuses here are C, N, X and the codes 4, 9, 3 and 5. Any other
                // value, including D and S, counts as pending, so children with statuses D, S and
                // N give Pendentes 2.
                if (item.Status != "C" && item.Status != "N" && item.Status != "X" && item.Status != "4" && item.Status != "9" && item.Status != "3" && item.Status != "5")
                {
                    pendentes = pendentes + 1;
                }
            }

            return new RetServicosSolicitadosDTO
            {
                ListaRetServicosDto = listaRetServicosDTos,
                Total = total,
                Pendentes = pendentes
            };
        }

        /// <summary>
        /// Returns the distinct ids of non-cancelled atendimento records that are linked to an
        /// inscricao through any of ten crm_ tables, plus records whose consumer has that
        /// inscricao. The result can be limited to one iduc.
        /// </summary>
        private List<RecuperarAtendimentosServicosSolicitadosDTO> RecuperarAtendimentosServicosSolicitados(RecuperarServicosSolicitadosDTO dto)
        {
            // With CodigoUc set, the same "and atendimento.iduc = n" condition is appended to
            // every branch of the union. Without it, no branch is filtered by Uc.
            var filtroUc =
            dto.CodigoUc.HasValue
            ? $"and atendimento.iduc = {dto.CodigoUc}"
            : "";

            // The inscricao is escaped once and reused in every branch.
            var inscricao = Escapar(dto.Inscricao);

            // UNION removes duplicate ids across the branches. Oracle names union columns after
            // the first branch, so the later branches without an alias still map to
            // CodigoAtendimento. The last branch needs the consumidor subquery to return at most
            // one row, otherwise Oracle raises a single-row subquery error; when no consumer has
            // the inscricao, that branch matches nothing. It also excludes ids found in
            // crm_solicitacao_fornec, because those records are reported by
            // BuscaSolicitacoesFornecimento instead.
            var sql = $@"select crm_duvidas.idatendimento  as CodigoAtendimento 
                                        from crm_duvidas, atendimento
                                       where crm_duvidas.inscricao = '{inscricao}'
                                         and crm_duvidas.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_elogios.idatendimento as CodigoAtendimento 
                                        from crm_elogios, atendimento
                                       where crm_elogios.inscricao = '{inscricao}'
                                         and crm_elogios.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_sugestoes.idatendimento as CodigoAtendimento 
                                        from crm_sugestoes, atendimento
                                       where crm_sugestoes.inscricao = '{inscricao}'
                                         and crm_sugestoes.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_reclamacoes.idatendimento as CodigoAtendimento 
                                        from crm_reclamacoes, atendimento
                                       where crm_reclamacoes.inscricao = '{inscricao}'
                                         and crm_reclamacoes.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_desligamento.idatendimento as CodigoAtendimento 
                                        from crm_desligamento, atendimento
                                       where crm_desligamento.inscricao = '{inscricao}'
                                         and crm_desligamento.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_uc_autoleitura.idatendimento as CodigoAtendimento 
                                        from crm_uc_autoleitura, atendimento
                                       where crm_uc_autoleitura.inscricao = '{inscricao}'
                                         and crm_uc_autoleitura.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_solicitacoes.idatendimento as CodigoAtendimento 
                                        from crm_solicitacoes, atendimento
                                       where crm_solicitacoes.inscricao = '{inscricao}'
                                         and crm_solicitacoes.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_nivel_tensao.idatendimento as CodigoAtendimento 
                                        from crm_nivel_tensao, atendimento
                                       where crm_nivel_tensao.inscricao = '{inscricao}'
                                         and crm_nivel_tensao.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_danos_eletricos.idatendimento as CodigoAtendimento 
                                        from crm_danos_eletricos, atendimento
                                       where crm_danos_eletricos.inscricao = '{inscricao}'
                                         and crm_danos_eletricos.idatendimento = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select crm_denuncia_irregularidade.idatendimento 
                                        from crm_denuncia_irregularidade, atendimento
                                       where crm_denuncia_irregularidade.inscricao = '{inscricao}'
                                         and crm_denuncia_irregularidade.idatendimento  = atendimento.idatendimento
                                         and atendimento.procedente <> 'C' {filtroUc}
                                       union
                                      select atendimento.idatendimento
                                        from atendimento
                                       where atendimento.idconsumidor = (select idconsumidor 
                                                                           from consumidor 
                                                                          where inscricao = '{inscricao}')
                                         and atendimento.procedente <> 'C' {filtroUc}
                                         and atendimento.idatendimento not in (select idatendimento from crm_solicitacao_fornec where inscricao = '{inscricao}')";

            // Materialized as a list so the caller can test Any and join the ids.
            return DbContextHelper.SqlQuery<RecuperarAtendimentosServicosSolicitadosDTO>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Builds RetServicosDTO rows from crm_solicitacao_fornec for the inscricao, joined to
        /// their atendimento record. Status holds a text label mapped from the numeric crm.status:
        /// 1, 5, 10, 15 and 20 have labels, and anything else becomes Não se aplica. CodigoUc is
        /// always 0. Endereco is the first matching street name joined to the house number, so
        /// street N and number 12 give "N, 12". With no street row, Oracle concatenates NULL as
        /// empty text, which gives ", 12".
        /// </summary>
        private List<RetServicosDTO> BuscaSolicitacoesFornecimento(string inscricao)
        {
            var sql = $@"SELECT 1 as TipoServicoSolicitado,
                                             atend.idatendimento as CodigoServico,
                                             'Solicitação de fornecimento' AS NomeServico,
                                             atend.data_inicial as DataAbertura,
                                             atend.data_limite_solucao as PrevisaoConclusao,
                                             case
                                               when crm.status = 1  then 'Solicitado'
                                               when crm.status = 5  then 'Em análise'
                                               when crm.status = 10 then 'Aprovado'
                                               when crm.status = 15 then 'Reprovado'
                                               when crm.status = 20 then 'Cancelado'
                                               else 'Não se aplica'
                                             end Status,
                                             0 as CodigoUc,
                                             crm.idatendimento as CodigoAtendimento,
                                             crm.nome AS Requerente,
                                             ' '  AS Descricao,
                                             (select nome 
                                                from ruas 
                                               where idregiao = crm.idregiao 
                                                 and idbairro = crm.idbairro 
                                                 and idrua = crm.idrua FETCH FIRST 1 ROWS ONLY) || ', ' || crm.numero_endereco AS Endereco,
                                             atend.idtipologia As CodigoTipologia,
                                             atend.subclassificacao as Subclassificacao,
                                             atend.idtipo_servico as TipoServico
                                        FROM crm_solicitacao_fornec crm, atendimento atend
                                       WHERE crm.idatendimento = atend.idatendimento 
                                         AND crm.inscricao = '{Escapar(inscricao)}'";

            // Runs through RepositorioUtils.SqlAlternativeQuery rather than
            // DbContextHelper.SqlQuery, as the other request lookup does.
            return RepositorioUtils.SqlAlternativeQuery<RetServicosDTO>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Has the same shape and status mapping as BuscaSolicitacoesFornecimento, but reads
        /// crm_troca_titularidade. Rows are matched on INSCRICAO_NOVO_CONSU, CodigoUc comes from
        /// crm.iduc, and Endereco is the stored crm.endereco text rather than a street lookup.
        /// </summary>
        private List<RetServicosDTO> BuscaSolicitacoesTrocaTitularidade(string inscricao)
        {
            var sql = $@"SELECT 1 as TipoServicoSolicitado,
                                             atend.idatendimento as CodigoServico,
                                             'Troca de titularidade' AS NomeServico,
                                             atend.data_inicial as DataAbertura,
                                             atend.data_limite_solucao as PrevisaoConclusao,
                                             case
                                               when crm.status = 1  then 'Solicitado'
                                               when crm.status = 5  then 'Em análise'
                                               when crm.status = 10 then 'Aprovado'
                                               when crm.status = 15 then 'Reprovado'
                                               when crm.status = 20 then 'Cancelado'
                                               else 'Não se aplica'
                                             end Status,
                                             crm.iduc as CodigoUc,
                                             crm.idatendimento as CodigoAtendimento,
                                             crm.nome AS Requerente,
                                             ' '  AS Descricao,
                                             crm.endereco AS Endereco,
                                             atend.idtipologia As CodigoTipologia,
                                             atend.subclassificacao as Subclassificacao,
                                             atend.idtipo_servico as TipoServico
                                        FROM crm_troca_titularidade crm, atendimento atend
                                       WHERE crm.idatendimento = atend.idatendimento 
                                         AND crm.INSCRICAO_NOVO_CONSU = '{Escapar(inscricao)}'";

            return RepositorioUtils.SqlAlternativeQuery<RetServicosDTO>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Reads the year from PKG_AV.F_TRAZ_ULTIMO_ANO_ADIMPLENCIA through a one-row select from
        /// dual. If the query yields no row, it falls back to the previous year by the application
        /// server's clock, so a current year Y gives Y - 1.
        /// </summary>
        public int RecuperarUltimoAnoAdimplencia()
        {
            string sql = @"select cast(PKG_AV.F_TRAZ_ULTIMO_ANO_ADIMPLENCIA as number(9)) as UltimoAnoAdimplencia
                                        from dual";

            var listaUltimoAnoAdimplencia = DbContextHelper.SqlQuery<UltimoAnoAdimplenciaDTO>(_contexto, sql);

            if (listaUltimoAnoAdimplencia.Any())
                return listaUltimoAnoAdimplencia.FirstOrDefault().UltimoAnoAdimplencia;

            return DateTime.Now.Year - 1;
        }

        public void ValidaImpressaoDeclaracaoQuitacaoDebitos(long codigoUc, int ano)
        {
            // Calls PKG_AV.SP_VALIDA_ADIMPLENCIA with the Uc code and year written as integer
            // literals. Nothing is read back, and the method returns no result.
            MultiBancoRepositorioBase.Executar(_contexto, $@"call PKG_AV.SP_VALIDA_ADIMPLENCIA({ codigoUc }, { ano })");
        }

        /// <summary>
        /// Lists invoice rows for one iduc from the first day of the month twelve months back to
        /// the first day of the current month, both ends included, so up to thirteen ano_mes
        /// values. Only invoices with tipo_calculo 1, retificado N and refaturamento 0 count.
        /// Consumo is consumo_faturado for group B; any other group sums the three uca kWh columns
        /// with missing values as 0, so 100, NULL and 20 give 120. MediaMensal comes from
        /// F_TRAZMEDIAKWH over the same window and repeats on every row.
        /// </summary>
        public List<DadosInfoConsumoHistorico> RecuperarDadosInfoConsumoHistorico(long codigoUc)
        {
            string sql = $@"select add_months(trunc(sysdate,'mm'),-12) as MesFaturamentoInicial, 
                                             trunc(sysdate,'mm') as MesFaturamentoFinal,  
                                             F_TRAZMEDIAKWH (fatura.iduc, add_months(trunc(sysdate,'mm'),-12) , trunc(sysdate,'mm'), fatura.idconsumidor) as MediaMensal,
                                             case fatura.grupo
                                                when 'B' then calculo_leituras_ucb.consumo_faturado
                                                else NVL(calculo_leituras_uca.QKWH_FP_AT,0) + NVL(calculo_leituras_uca.QKWH_NP_AT,0) + NVL(calculo_leituras_uca.QKWH_IRRIGACAO,0)
                                             end Consumo,
                                             fatura.ano_mes as AnoMes,
                                             fatura.valor_total as ValorFatura
                                        from fatura left join 
                                             calculo_leituras_ucb on (calculo_leituras_ucb.idcalculo = fatura.idcalculo) left join
                                             calculo_leituras_uca on (calculo_leituras_uca.idcalculo = fatura.idcalculo)
                                       where fatura.ano_mes between add_months(trunc(sysdate,'mm'),-12) and trunc(sysdate,'mm')
                                         and fatura.iduc = {codigoUc}
                                         and fatura.tipo_calculo = 1
                                         and fatura.retificado = 'N'
                                         and fatura.refaturamento = 0";

            // An empty list means no qualifying invoice exists in the window.
            return DbContextHelper.SqlQuery<DadosInfoConsumoHistorico>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Calls pkg_av.sp_insere_solicitacao with bound parameters instead of interpolated text,
        /// so no escaping is involved. It returns the two ids that the procedure writes into its
        /// output parameters.
        /// </summary>
        public RetInsereSolicitacaoCrmSolicitacoesDTO InsereSolicitacaoCrmSolicitacoes(InsereSolicitacaoCrmSolicitacoesDTO dto)
        {
            var sql = @"call pkg_av.sp_insere_solicitacao(:idregistro,
                                                          :idservico,
                                                          :nome_servico,
                                                          :requerente,
                                                          :fone,
                                                          :celular,
                                                          :endereco,
                                                          :descricao,
                                                          :email,
                                                          :anidregiao,
                                                          :anidbairro,
                                                          :aniduc,
                                                          :idsolicitacao,
                                                          :idprocesso)";
            // idregistro is always passed as 0.
            var parametroId = new Devart.Data.Oracle.OracleParameter("idregistro", Devart.Data.Oracle.OracleDbType.Int64, 0, System.Data.ParameterDirection.Input);
            var parametroCodigoServico = new Devart.Data.Oracle.OracleParameter("idservico", Devart.Data.Oracle.OracleDbType.Int64, dto.CodigoServico, System.Data.ParameterDirection.Input);
            // Every text field from the DTO is bound with the Char type.
            var parametroNomeServico = new Devart.Data.Oracle.OracleParameter("nome_servico", Devart.Data.Oracle.OracleDbType.Char, dto.NomeServico, System.Data.ParameterDirection.Input);
            var parametroRequerente = new Devart.Data.Oracle.OracleParameter("requerente", Devart.Data.Oracle.OracleDbType.Char, dto.Requerente, System.Data.ParameterDirection.Input);
            var parametroFone = new Devart.Data.Oracle.OracleParameter("fone", Devart.Data.Oracle.OracleDbType.Char, dto.Fone, System.Data.ParameterDirection.Input);
            var parametroCelular = new Devart.Data.Oracle.OracleParameter("celular", Devart.Data.Oracle.OracleDbType.Char, dto.Celular, System.Data.ParameterDirection.Input);
            var parametroEndereco = new Devart.Data.Oracle.OracleParameter("endereco", Devart.Data.Oracle.OracleDbType.Char, dto.Endereco, System.Data.ParameterDirection.Input);
            var parametroDescricao = new Devart.Data.Oracle.OracleParameter("descricao", Devart.Data.Oracle.OracleDbType.Char, dto.Descricao, System.Data.ParameterDirection.Input);
            var parametroEmail = new Devart.Data.Oracle.OracleParameter("email", Devart.Data.Oracle.OracleDbType.Char, dto.Email, System.Data.ParameterDirection.Input);
            var parametroCodigoRegiao = new Devart.Data.Oracle.OracleParameter("anidregiao", Devart.Data.Oracle.OracleDbType.Int64, dto.CodigoRegiao, System.Data.ParameterDirection.Input);
            var parametroCodigoBairro = new Devart.Data.Oracle.OracleParameter("anidbairro", Devart.Data.Oracle.OracleDbType.Int64, dto.CodigoBairro, System.Data.ParameterDirection.Input);
            var parametroCodigoUc = new Devart.Data.Oracle.OracleParameter("aniduc", Devart.Data.Oracle.OracleDbType.Int64, dto.CodigoUc, System.Data.ParameterDirection.Input);
            // The two output parameters carry no input value; they are read only after
            // ExecuteSqlRaw returns.
            var parametroSaidaSolicitacao = new Devart.Data.Oracle.OracleParameter("idsolicitacao", Devart.Data.Oracle.OracleDbType.Int64, System.Data.ParameterDirection.Output);
            var parametroSaidaProcesso = new Devart.Data.Oracle.OracleParameter("idprocesso", Devart.Data.Oracle.OracleDbType.Int64, System.Data.ParameterDirection.Output);

            // EF Core's ExecuteSqlRaw runs the call at once, outside SaveChanges, passing the
            // parameter objects in the order given.
            _contexto.Database.ExecuteSqlRaw(
                sql,
                parametroId,
                parametroCodigoServico,
                parametroNomeServico,
                parametroRequerente,
                parametroFone,
                parametroCelular,
                parametroEndereco,
                parametroDescricao,
                parametroEmail,
                parametroCodigoRegiao,
                parametroCodigoBairro,
                parametroCodigoUc,
                parametroSaidaSolicitacao,
                parametroSaidaProcesso
            );

            // Convert.ToInt32 turns a null output value into 0. It throws InvalidCastException for
            // DBNull and OverflowException for an id beyond the int range.
            return new RetInsereSolicitacaoCrmSolicitacoesDTO {
                CodigoSolicitacao = Convert.ToInt32(parametroSaidaSolicitacao.Value),
                CodigoProcesso = Convert.ToInt32(parametroSaidaProcesso.Value),
            };
        }

        /// <summary>
        /// Overwrites one atendimento row and sets its idatendimento_pai to the row's own id.
        /// Nullable ids become the bare word null, text goes through Escapar inside quotes, and
        /// dates go through to_date with a mask that matches the .NET format string. The procedente
        /// value also drives three derived columns: data_solucao, usuario_solucao and
        /// data_limite_solucao.
        /// </summary>
        public void AtualizarAtendimentoCrmSolicitacoes(AtualizarAtendimentoCrmSolicitacoesDTO dto)
        {
            // Each value is rendered once because it appears both as a column value and inside the
            // data_limite_solucao case. A missing value becomes null in SQL, where comparisons
            // such as null > 0 are never true, so that case branch is skipped.
            var codigoProcesso = !dto.CodigoProcesso.HasValue ? "null" : dto.CodigoProcesso.ToString();
            var codigoTipologia = !dto.CodigoTipologia.HasValue ? "null" : dto.CodigoTipologia.ToString();
            // Escaped once and reused in the four places that store or test procedente.
            var procedente = Escapar(dto.Procedente);

            // Classificacao, SubClassificacao, Detalhe and Origem are written without quotes, so
            // they must render as SQL numbers. With procedente N, data_solucao is DataFinal and
            // usuario_solucao is the Oracle session USER; otherwise they get the fixed early date
            // and a space. data_limite_solucao gets the fixed date when Classificacao is 10 or the
            // tipologia is 10112. Otherwise it is pkg_av.f_traz_limite_solucao for an idprocesso
            // above 0, or DataFinal. For example, Classificacao 3, procedente S and no process id
            // give DataFinal.
            var sql = $@"update atendimento
                                         set iduc = {(!dto.CodigoUc.HasValue ? "null" : dto.CodigoUc.ToString())},
                                             classificacao = {dto.Classificacao},
                                             subclassificacao = {dto.SubClassificacao},
                                             detalhe = {dto.Detalhe},
                                             gera_servico = '{Escapar(dto.GerarServico)}',
                                             idservico = {(!dto.CodigoServico.HasValue ? "null" : dto.CodigoServico.ToString())},
                                             descricao = '{Escapar(dto.Descricao)}',
                                             procedente = '{procedente}',
                                             idsolicitacao_origem = {(!dto.CodigoSolicitacaoOrigem.HasValue ? "null" : dto.CodigoSolicitacaoOrigem.ToString())},
                                             origem = {dto.Origem},
                                             idsolicitacao = {(!dto.CodigoSolicitacao.HasValue ? "null" : dto.CodigoSolicitacao.ToString())},
                                             idprocesso = {codigoProcesso},
                                             idconsumidor = {(!dto.CodigoConsumidor.HasValue ? "null" : dto.CodigoConsumidor.ToString())},
                                             requerente = '{Escapar(dto.Requerente)}',
                                             inscricao_requerente = '{Escapar(dto.InscricaoRequerente)}',
                                             fone_requerente = '{Escapar(dto.FoneRequerente)}',
                                             servico_sem_uc = '{Escapar(dto.ServicoSemUc)}',
                                             data_inicial = to_date('{dto.DataInicial.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss'),
                                             data_final = to_date('{dto.DataFinal.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss'),
                                             data_solucao = case
                                                               when '{procedente}' = 'N' then to_date('{dto.DataFinal.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss')
                                                               else to_date('01/01/1900','dd/mm/yyyy')
                                                            end,
                                             usuario_solucao = case
                                                                  when '{procedente}' = 'N' then user
                                                                  else ' '
                                                               end,
                                             data_limite_solucao = case
                                                                      when {dto.Classificacao} = 10 or {codigoTipologia} = 10112 then to_date('01/01/1900','dd/mm/yyyy')
                                                                      when '{procedente}' <> 'N' then case
                                                                                                when {codigoProcesso} > 0 then pkg_av.f_traz_limite_solucao({codigoProcesso})
                                                                                                else to_date('{dto.DataFinal.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss')
                                                                                             end
                                                                      else to_date('{dto.DataFinal.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss')
                                                                   end,
                                             idatendimento_pai = {dto.CodigoAtendimento},
                                             idtipologia = {codigoTipologia}
                                       where idatendimento = {dto.CodigoAtendimento}";

            // The method returns nothing once the update has been issued.
            Seldavio.NetCore.Repositorio.Base.MultiBancoRepositorioBase.Executar(_contexto, sql);
        }

        /// <summary>
        /// Updates one atendimento row. It takes data_inicial from TrazDataInicialAtendimento for
        /// the parent, sets data_final and data_limite_solucao to the database clock, and sets
        /// idtipo_servico to the fixed value 93. Requerente is escaped with Replace directly, so a
        /// null Requerente throws NullReferenceException before any SQL runs.
        /// </summary>
        public void AtualizarAtendimentoCrm2Via(AtualizarAtendimentoCrm2ViaDTO dto)
        {
            // Runs its own query first, because the result must be known before the UPDATE text
            // can be built.
            var dataInicial = TrazDataInicialAtendimento(dto.CodigoAtendimentoPai);

            var sql = $@"update atendimento
                                         set iduc = {dto.CodigoUc},
                                             data_inicial = to_date('{dataInicial.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss'),
                                             descricao = '{Escapar(dto.Descricao)}',
                                             procedente = '{Escapar(dto.Procedente)}',
                                             classificacao = {dto.Classificacao},
                                             subclassificacao = {dto.SubClassificacao},
                                             idconsumidor = {dto.CodigoConsumidor},
                                             requerente = '{dto.Requerente.Replace("'", "''")}',
                                             inscricao_requerente = '{Escapar(dto.InscricaoRequerente)}',
                                             servico_sem_uc = '{Escapar(dto.ServicoSemUc)}',
                                             idtipologia = {dto.CodigoTipologia},
                                             data_final = sysdate,
                                             data_limite_solucao = sysdate,
                                             idtipo_servico = 93,
                                             origem = {dto.Origem}
                                       where idatendimento = {(dto.CodigoAtendimento)}";

            MultiBancoRepositorioBase.Executar(_contexto, sql);
        }

        /// <summary>
        /// Sets tipo_atend_web for one record. A null or empty TipoAtendWeb stores SQL null; any
        /// other value is escaped and quoted, so W is written as 'W'.
        /// </summary>
        public void AtualizaTipoAtendWeb(AtualizaTipoAtendWebDTO dto)
        {
            string sql = $@"update atendimento
                                         set tipo_atend_web = {(string.IsNullOrEmpty(dto.TipoAtendWeb) ? "null" : "'" + Escapar(dto.TipoAtendWeb) + "'")}
                                       where idatendimento = {dto.Id}";

            Seldavio.NetCore.Repositorio.Base.MultiBancoRepositorioBase.Executar(_contexto, sql);
        }

        /// <summary>
        /// Returns reading, consumption and demand figures for one invoice id. The inner joins to
        /// UC and CALCULO_DADOS mean an invoice lacking either returns no row. The other tables are
        /// outer joined, and most of their columns default to 0 through NVL. ConsumoFaturado has no
        /// NVL inside its sums, so one NULL part makes the total NULL. ConsumoDiario divides real
        /// kWh by the whole days between the two readings and truncates to three decimals: 100 kWh
        /// over 30 days gives 3.333. Equal reading days make that divisor 0, which Oracle rejects
        /// with a division error.
        /// </summary>
        public DadosDetalheFatura RecuperarDetalhesFatura(int codigoFatura)
        {
            string sql = $@"SELECT FATURA.DATA_APRESENTACAO AS DataApresentacao,
                                             CALCULO_DADOS.GRUPO AS Grupo,
                                             CALCULO_DADOS.MODALIDADE AS Modalidade,
                                             CALCULO_DADOS.ENERGIA_IRRIGACAO AS EnergiaIrrigacao,
                                             CALCULO_DADOS_ALTA.LEITURA_SAZONAL AS LeituraSazonal,
                                             CALCULO_DADOS.PREVISAO_LEITURA AS DataProximaLeitura,
                                             CALCULO_DADOS.DATA_LEITURA_ANT AS DataLeituraAnterior,
                                             CALCULO_DADOS.MICRO_GERACAO AS MicroGeracao,
                                             CALCULO_DADOS.LEITURA_ATUAL_KWH AS LeituraAnteriorConvencional,
                                             CALCULO_DADOS.LEIT_ATUAL_KWH_BRANCA_NP AS LeituraAnteriorNaPonta,
                                             CALCULO_DADOS.LEIT_ATUAL_KWH_BRANCA_INT AS LeituraAnteriorIntermediario,
                                             CALCULO_DADOS.LEIT_ATUAL_KWH_BRANCA_FP AS LeituraAnteriorForaPonta,
                                             CALCULO_DADOS.LEITURA_ATUAL_KWH_IRRIG AS LeituraAnteriorIrrigante,
                                             CALCULO_LEITURAS_UCB.DATA_LEITURA AS DataLeitura,
                                             NVL(CALCULO_LEITURAS_UCB.LEITURA_LIDA,0) AS LeituraAtualConvencional,
                                             NVL(CALCULO_LEITURAS_UCB.LEITURA_LIDA_BRANCA_NP,0) AS LeituraAtualNaPonta,
                                             NVL(CALCULO_LEITURAS_UCB.LEITURA_LIDA_BRANCA_INT,0) AS LeituraAtualIntermediario,
                                             NVL(CALCULO_LEITURAS_UCB.LEITURA_LIDA_BRANCA_FP,0) AS LeituraAtualForaPonta,
                                             NVL(CALCULO_LEIT_IRRIGUCB.LEITURA_ATUAL,0) AS LeituraAtualIrrigante,
                                             NVL(CALCULO_DADOS_MICROGERACAO.LEITURA_ATUAL_KWH_C1,0) AS LeituraAnteriorGdNp,
                                             NVL(CALCULO_DADOS_MICROGERACAO.LEITURA_ATUAL_KWH_C2,0) AS LeituraAnteriorGdFp,
                                             NVL(CALCULO_DADOS_MICROGERACAO.LEITURA_ATUAL_KWH_C3,0) AS LeituraAnteriorGdIrrigante,
                                             NVL(CALCULO_DADOS_MICROGERACAO.LEITURA_ATUAL_KWH_C4,0) AS LeituraAnteriorGdIntermediario,
                                             NVL(UC_MICROGERACAO_MENSAL.LEITURA_KWH_C1,0) AS LeituraAtualGdNp,
                                             NVL(UC_MICROGERACAO_MENSAL.LEITURA_KWH_C2,0) AS LeituraAtualGdFp,
                                             NVL(UC_MICROGERACAO_MENSAL.LEITURA_KWH_C3,0) AS LeituraAtualGdIrrigante,
                                             NVL(UC_MICROGERACAO_MENSAL.LEITURA_KWH_C4,0) AS LeituraAtualGdIntermediario,
                                             NVL(CALCULO_LEITURAS_UCB.CONSUMO_FAT_CONVENCIONAL,0) AS ConsumoConvencional,
                                             NVL(CALCULO_LEITURAS_UCB.CONSUMO_FAT_BRANCA_NP,0) AS ConsumoBrancaNp,
                                             NVL(CALCULO_LEITURAS_UCB.CONSUMO_FAT_BRANCA_INT,0) AS ConsumoBrancaIntermediario,
                                             NVL(CALCULO_LEITURAS_UCB.CONSUMO_FAT_BRANCA_FP,0) AS ConsumoBrancaForaPonta,
                                             NVL(CALCULO_LEIT_IRRIGUCB.QTDE_KWH_DESCONTO,0) AS ConsumoIrrigante,
                                             NVL(UC_MICROGERACAO_MENSAL.CONSUMO_KWH_C1,0) AS InjetadoNaPonta,
                                             NVL(UC_MICROGERACAO_MENSAL.CONSUMO_KWH_C2,0) AS InjetadoForaPonta,
                                             NVL(UC_MICROGERACAO_MENSAL.CONSUMO_KWH_C3,0) AS InjetadoIrrigante,
                                             NVL(UC_MICROGERACAO_MENSAL.CONSUMO_KWH_C4,0) AS InjetadoIntermediario,
                                             NVL(CALCULO_LEITURAS_UCA.QKWH_NP_AT,0) AS ConsumoAtNaPonta,
                                             NVL(CALCULO_LEITURAS_UCA.QKWH_FP_AT,0) AS ConsumoAtForaPonta,
                                             NVL(CALCULO_LEITURAS_UCA.LKWH_NP_AT,0) AS LeituraAtualAtNaPonta,
                                             NVL(CALCULO_LEITURAS_UCA.LKWH_FP_AT,0) AS LeituraAtualAtForaPonta,
                                             NVL(CALCULO_DADOS_ALTA.LKWH_FP_AT,0) AS LeituraAnteriorAtForaPonta,
                                             NVL(CALCULO_DADOS_ALTA.LKWH_NP_AT,0) AS LeituraAnteriorAtNaPonta,
                                             NVL(CALCULO_LEITURAS_UCA.DEMANDA_FATURADA_NP,0) AS DemandaNaPonta,
                                             NVL(CALCULO_LEITURAS_UCA.DEMANDA_FATURADA_FP,0) AS DemandaForaPonta,
                                             GREATEST(nvl(CALCULO_LEITURAS_UCA.DEMANDA_FATURADA_FP,0),nvl(CALCULO_LEITURAS_UCA.DEMANDA_FATURADA_NP,0)) AS DemandaMaxima,
                                             nvl(CALCULO_LEITURAS_UCA.UFER_NP_FATURADA,0) AS UferNaPonta,
                                             nvl(CALCULO_LEITURAS_UCA.UFER_FP_FATURADA,0) AS UferForaPonta,
                                             GREATEST(nvl(CALCULO_LEITURAS_UCA.DMCR_FP_FATURADA,0),NVL(CALCULO_LEITURAS_UCA.DMCR_NP_FATURADA,0)) AS DmcrMaxima,
                                             NVL(CALCULO_LEITURAS_UCA.TUSDG_FATURADO,0) as TusdgGMaxima,
                                             CAST(CASE
                                                WHEN FATURA.GRUPO = 'B' THEN
                                                                             CASE
                                                                                WHEN CALCULO_DADOS.MODALIDADE = 1 THEN CALCULO_LEITURAS_UCB.CONSUMO_FATURADO
                                                                                ELSE CALCULO_LEITURAS_UCB.CONSUMO_FAT_BRANCA_NP + CALCULO_LEITURAS_UCB.CONSUMO_FAT_BRANCA_INT + CALCULO_LEITURAS_UCB.CONSUMO_FAT_BRANCA_FP
                                                                             END
                                                ELSE CALCULO_LEITURAS_UCA.QKWH_NP_AT + CALCULO_LEITURAS_UCA.QKWH_FP_AT + CALCULO_LEITURAS_UCA.QKWH_IRRIGACAO
                                             END AS NUMBER(9)) AS ConsumoFaturado,
                                             CAST(TRUNC(CASE
                                                      WHEN FATURA.GRUPO = 'B' THEN
                                                                                   CASE
                                                                                      WHEN CALCULO_DADOS.MODALIDADE = 1 THEN CALCULO_LEITURAS_UCB.KWH_REAL
                                                                                      ELSE CALCULO_LEITURAS_UCB.KWH_REAL_BRANCA_NP + CALCULO_LEITURAS_UCB.KWH_REAL_BRANCA_INT + CALCULO_LEITURAS_UCB.KWH_REAL_BRANCA_FP
                                                                                   END
                                                      ELSE CALCULO_LEITURAS_UCA.QKWH_LIDO_NP_AT + CALCULO_LEITURAS_UCA.QKWH_FP_AT + CALCULO_LEITURAS_UCA.QKWH_IRRIGACAO
                                                   END / (TRUNC(CALCULO_LEITURAS_UCB.DATA_LEITURA, 'DD') - TRUNC(CALCULO_DADOS.DATA_LEITURA_ANT, 'DD')), 3) AS NUMBER) as ConsumoDiario,
                                             CAST(CALCULO_DADOS.CONSTANTE_KWH AS NUMBER) as ConstanteKwh,
                                             CAST(TRUNC(CALCULO_LEITURAS_UCB.DATA_LEITURA, 'DD') - TRUNC(CALCULO_DADOS.DATA_LEITURA_ANT, 'DD') AS NUMBER(9)) AS DiasConsumo
                                        FROM FATURA JOIN
                                             UC ON (UC.IDUC = FATURA.IDUC) JOIN
                                             CALCULO_DADOS ON (CALCULO_DADOS.IDCALCULO = FATURA.IDCALCULO) LEFT OUTER JOIN
                                             CALCULO_DADOS_ALTA ON (CALCULO_DADOS_ALTA.IDCALCULO = FATURA.IDCALCULO) LEFT OUTER JOIN
                                             CALCULO_LEITURAS_UCB ON (CALCULO_LEITURAS_UCB.IDCALCULO = FATURA.IDCALCULO) LEFT OUTER JOIN
                                             CALCULO_LEIT_IRRIGUCB ON (CALCULO_LEIT_IRRIGUCB.IDCALCULO = FATURA.IDCALCULO) LEFT OUTER JOIN 
                                             CALCULO_DADOS_MICROGERACAO ON (CALCULO_DADOS_MICROGERACAO.IDCALCULO = FATURA.IDCALCULO) LEFT OUTER JOIN
                                             UC_MICROGERACAO_MENSAL ON (UC_MICROGERACAO_MENSAL.IDUC = FATURA.IDUC AND UC_MICROGERACAO_MENSAL.ANO_MES = FATURA.ANO_MES) LEFT OUTER JOIN
                                             CALCULO_LEITURAS_UCA ON (CALCULO_LEITURAS_UCA.IDCALCULO = FATURA.IDCALCULO)  
                                        WHERE FATURA.IDCODFATURA = {codigoFatura}";

            // FirstOrDefault returns null when the invoice id matches nothing, and keeps only the
            // first row when the outer joins produce more than one.
            return DbContextHelper.SqlQuery<DadosDetalheFatura>(_contexto, sql).FirstOrDefault();
        }

        /// <summary>
        /// Loads the icone and apelido stored in av_uc for the given codes. The list is joined into
        /// an IN clause, so it must hold at least one code; a null list makes string.Join throw
        /// ArgumentNullException.
        /// </summary>
        public List<AvUcDTO> RecuperarAvUc(List<long> listaCodigoUc)
        {
            string sql = $@"select av_uc.iduc as CodigoUc,
                                             av_uc.icone as Icone,
                                             av_uc.apelido as Apelido
                                        from av_uc
                                       where av_uc.iduc in ({string.Join(", ", listaCodigoUc)})";

            // Duplicate codes in the list only repeat a value inside IN, so they do not duplicate
            // rows.
            return RepositorioUtils.SqlAlternativeQuery<AvUcDTO>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Saves icone and apelido for one Uc. It checks whether an av_uc row exists, then inserts
        /// or updates, and finally reads the row back so the caller gets what the table now holds.
        /// The existence check and the write run as separate statements.
        /// </summary>
        public AvUcDTO SalvarAvUc(AvUcDTO dto)
        {
            var sql = string.Empty;

            // Existence is tested with a one-item RecuperarAvUc call; null means there is no row
            // yet.
            if (RecuperarAvUc(new List<long>() { dto.CodigoUc }).FirstOrDefault() == null)
            {
                // A null or empty Apelido is stored as one space rather than as '', which Oracle
                // would store as NULL. Icone is written unquoted, so it must render as a number.
                sql = $@"insert into av_uc (iduc, icone, apelido) 
                                             select {dto.CodigoUc} as iduc, 
                                                    {dto.Icone} as icone, 
                                                    '{(string.IsNullOrEmpty(dto.Apelido) ? " " : Escapar(dto.Apelido))}' as apelido 
                                               from dual";
            }
            else
            {
                // Uses the same apelido rule as the insert; only icone and apelido change.
                sql = $@"update av_uc 
                                         set icone = {dto.Icone}, 
                                             apelido = '{(string.IsNullOrEmpty(dto.Apelido) ? " " : Escapar(dto.Apelido))}' 
                                       where iduc = {dto.CodigoUc}";
            }

            // Executes whichever statement was chosen; the re-read below depends on this having
            // completed.
            MultiBancoRepositorioBase.Executar(_contexto, sql);

            // Re-reads after the write rather than echoing dto, so the returned object reflects
            // the stored row.
            return RecuperarAvUc(new List<long>() { dto.CodigoUc }).FirstOrDefault();
        }

        /// <summary>
        /// Finds the latest ano_mes that has an invoice with motivo_baixa above 0 for this iduc and
        /// consumer, among invoices with retificado N and tipo_calculo 1, then returns an invoice
        /// from that month. The outer query does not itself require motivo_baixa above 0, so when
        /// that month holds several invoices, any of them may come first. Returns null when no
        /// invoice qualifies.
        /// </summary>
        public UltimaFaturaPagaUc RecuperarUltimaFaturaPagaUc(long codigoUc, int codigoConsumidor)
        {
            string sql = $@"select fatura.idcodfatura as CodigoFatura,
                                             fatura.ano_mes as AnoMes,
                                             fatura.vcto  as Vencimento,
                                             cast(fatura.valor_total as number) as ValorTotal,
                                             fatura.Pagto as DataPagamento
                                        from fatura
                                       where iduc = {codigoUc}
                                         and idconsumidor = {codigoConsumidor}
                                         and retificado = 'N'
                                         and tipo_calculo = 1
                                         and ano_mes = (select max(ano_mes)
                                                          from fatura f
                                                         where f.iduc = fatura.iduc
                                                           and f.idconsumidor = fatura.idconsumidor
                                                           and f.motivo_baixa > 0
                                                           and f.retificado = 'N'
                                                           and f.tipo_calculo = 1)";

            return DbContextHelper.SqlQuery<UltimaFaturaPagaUc>(_contexto, sql).FirstOrDefault();
        }

        /// <summary>
        /// Merges group B rows from calculo_leituras_ucb and group A rows from calculo_leituras_uca
        /// into one shape. It then keeps invoices for one iduc and consumer with a non-zero
        /// numero_fiscal and retificado N. For group B, irrigation kWh is subtracted from
        /// convencional consumption under modalidade 1 and from branca fora-ponta consumption under
        /// modalidade 2: convencional 500 with 120 irrigation kWh under modalidade 1 gives 380. For
        /// group A, demands add the faturada and complementar values. Oracle takes column names
        /// from the first branch, so the group A aliases are ignored.
        /// </summary>
        public List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(long codigoUc, int codigoConsumidor, int? ano)
        {
            string sql = $@"select * from (select fatura.grupo,
                                                            UCB.CONSUMO_FATURADO as ConsumoFaturado,
                                                            ucb.CONSUMO_FAT_CONVENCIONAL - nvl(case
                                                                                                       when cd.modalidade = 1 then IRRIGUCB.QTDE_KWH
                                                                                                       else 0
                                                                                               end,0) AS ConsumoFaturaConvencional,
                                                            ucb.CONSUMO_FAT_BRANCA_NP as ConsumoBrancaPonta,
                                                            ucb.CONSUMO_FAT_BRANCA_int as ConsumoBrancaIntermediario,
                                                            ucb.CONSUMO_FAT_BRANCA_FP - nvl(case
                                                                                                    when cd.modalidade = 2 then IRRIGUCB.QTDE_KWH
                                                                                                    else 0
                                                                                            end,0) AS ConsumoBrancaForaPonta,
                                                            nvl(IRRIGUCB.QTDE_KWH,0) as ConsumoIrrigacao,
                                                            0 AS DemandaForaPonta,
                                                            0 AS DemandaPonta,
                                                            fatura.iduc,
                                                            fatura.idconsumidor,
                                                            cast(fatura.valor_total as number) as ValorTotal,
                                                            fatura.idcodfatura as Id,
                                                            fatura.vcto  as Vcto,
                                                            fatura.motivo_baixa as MotivoBaixa,
                                                            fatura.ano_mes_original  as AnoMes,
                                                            fatura.pagto as Pagto,
                                                            fatura.numero_fiscal,
                                                            fatura.retificado,
                                                            fatura.tipo_calculo as TipoCalculo,
                                                            (select ALIQ1_ICMS from fatura_valores fv where fv.idcodfatura = fatura.idcodfatura) Icms1,
                                                            (select ALIQ2_ICMS from fatura_valores fv where fv.idcodfatura = fatura.idcodfatura) Icms2
                                                       from calculo_leituras_ucb ucb left outer join
                                                            calculo_leit_irrigucb irrigUcb on (ucb.idcalculo =irrigUcb.idcalculo) join
                                                            calculo_dados cd on(ucb.idcalculo = cd.idcalculo) join
                                                            fatura on (cd.idcalculo = fatura.idcalculo)
                                                      where fatura.grupo = 'B'
                                                      UNION ALL select fatura.grupo,
                                                            UCA.QKWH_NP_AT + UCA.QKWH_FP_AT + UCA.QKWH_IRRIGACAO AS CONSUMO_FATURADO,
                                                            0 AS CONSUMO_FAT_CONVENCIONAL ,
                                                            UCA.QKWH_NP_AT AS CONSUMO_FAT_BRANCA_NP ,
                                                            0 AS CONSUMO_FAT_BRANCA_int ,
                                                            UCA.QKWH_FP_AT AS CONSUMO_FAT_BRANCA_FP,
                                                            UCA.QKWH_IRRIGACAO as CONSUMO_FAT_IRRIGACAO,
                                                            UCA.DEMANDA_FATURADA_FP + UCA.DEMANDA_COMPLEMENTAR_FP AS DEMANDA_FP,
                                                            UCA.DEMANDA_FATURADA_nP + UCA.DEMANDA_COMPLEMENTAR_nP AS DEMANDA_nP,
                                                            fatura.iduc,
                                                            fatura.idconsumidor,
                                                            cast(fatura.valor_total as number) as ValorTotal,
                                                            fatura.idcodfatura as Id,
                                                            fatura.vcto  as Vcto,
                                                            fatura.motivo_baixa as MotivoBaixa,
                                                            fatura.ano_mes_original as AnoMes,
                                                            fatura.pagto as Pagto,
                                                            fatura.numero_fiscal,
                                                            fatura.retificado,
                                                            fatura.tipo_calculo as TipoCalculo,
                                                            (select ALIQ1_ICMS from fatura_valores fv where fv.idcodfatura = fatura.idcodfatura) Icms1,
                                                            (select ALIQ2_ICMS from fatura_valores fv where fv.idcodfatura = fatura.idcodfatura) Icms2
                                                        from calculo_leituras_ucA ucA join 
                                                            calculo_dados cd on (uca.idcalculo = cd.idcalculo ) join
                                                            fatura on (cd.idcalculo = fatura.idcalculo)
                                                      where fatura.grupo = 'A')
                                       where numero_fiscal <> 0 
                                         and retificado = 'N'
                                         and iduc  = {codigoUc}
                                         and idconsumidor = {codigoConsumidor}";

            // With a year, keeps invoices whose AnoMes, taken from ano_mes_original, falls in that
            // year. Otherwise it keeps the last 60 months up to today, measured from today's date
            // rather than from the start of the month.
            if (ano.HasValue)
            {
                sql += $@" and extract(year from AnoMes) = {ano}";
            }
            else
            {
                sql += $@" and AnoMes between add_months(trunc(sysdate), -60) and trunc(sysdate)";
            }

            return DbContextHelper.SqlQuery<DadosRecuperarFaturasPorAnoDTO>(_contexto, sql).ToList();
        }

        public List<RecuperarAnosDTO> RecuperarAnosComFatura(long codigoUc)
        {
            // Returns the distinct years of ano_mes for the Uc's invoices with retificado N and
            // refaturamento 0, newest first.
            string sql = $@"select distinct cast(extract(year from fatura.ano_mes) as number(9)) as Ano
                                        from fatura
                                       where fatura.iduc = {codigoUc}
                                         and fatura.retificado = 'N'
                                         and fatura.refaturamento = 0
                                       order by Ano desc";

            return DbContextHelper.SqlQuery<RecuperarAnosDTO>(_contexto, sql).ToList();
        }

        public List<RecuperarAnosDTO> RecuperarAnosComImposto(long codigoUc)
        {
            // Returns the distinct years of the payment date for invoices with motivo_baixa above
            // 0. The join to uc requires the invoice's consumer to be the consumer currently
            // recorded on that uc row. Years are listed newest first.
            string sql = $@"select distinct cast(extract(year from fatura.pagto) as number(9)) as Ano
                                        from fatura, uc
                                       where fatura.iduc = uc.iduc
                                         and fatura.idconsumidor = uc.idconsumidor
                                         and fatura.iduc = {codigoUc}
                                         and fatura.retificado = 'N'
                                         and fatura.motivo_baixa > 0
                                       order by Ano desc";

            return DbContextHelper.SqlQuery<RecuperarAnosDTO>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Builds the LinhaDigitavel text for the OUTRAS_FATURAS row with the given IDSEQUENCIAL,
        /// using the values of PARAM_COM_OUTROS row 1. When TIPO_BARRA is 1, the result is a single
        /// space. Only the first row is returned, or null when none matches.
        /// </summary>
        public CodigoDeBarrasDTO GerarCodigoDeBarra(int codigoSequencial)
        {
            var sql = $@"SELECT CASE WHEN TIPO_BARRA <> 1 THEN
                                                  F_MONTA_BARRA_LINHADIG (
                                                  F_MONTA_BARRA_BLOQUETO (VALOR_TOTAL,
                                                  1,
                                                  IDSEQUENCIAL,
                                                  IDUC,
                                                  DATA_EMISSAO,
                                                  BANCO_REPASSE,
                                                  AGENCIA_REPASSE,
                                                  CONTA_REPASSE,
                                                  DATA_VENCTO))
                                                  ELSE
                                                  ' '
                                                  END as LinhaDigitavel
                                                  FROM OUTRAS_FATURAS, PARAM_COM_OUTROS, CONSUMIDOR
                                                  WHERE IDPARAM = 1
                                                  AND OUTRAS_FATURAS.IDSEQUENCIAL = {codigoSequencial}";

            return DbContextHelper.SqlQuery<CodigoDeBarrasDTO>(_contexto, sql).ToList().FirstOrDefault();
        }

        public HistoricoOutrasFaturasDTO RecuperarOutraFatura(int codigoSequencial)
        {
            // The id is substituted with string.Format, so {0} is its only placeholder, and any
            // literal brace added to this SQL must be doubled. Only rows with ACAO S are read.
            // RecebeBloqueto is S when TIPO_BARRA is not 1 and N otherwise. LEGENDA1 to LEGENDA4
            // come from F_BARRA11 applied to parts 1 to 4 of the built barcode. Returns null when
            // no row matches.
            return DbContextHelper.SqlQuery<HistoricoOutrasFaturasDTO>(_contexto, string.Format(@"SELECT 
                                            barra,
                                            data_vencto as Vencimento,
                                            valor_total as ValorFatura,
                                            RECEBE_BLOQUETO as RecebeBloqueto,
                                            F_BARRA11(OFAT.BARRA, 1) AS LEGENDA1,
                                            F_BARRA11(OFAT.BARRA, 2) AS LEGENDA2,
                                            F_BARRA11(OFAT.BARRA, 3) AS LEGENDA3,
                                            F_BARRA11(OFAT.BARRA, 4) AS LEGENDA4
                                            FROM 
                                                (
                                                    SELECT 
                                                        F_MONTA_BARRA_ARRECADACAO(
                                                        VALOR_TOTAL,
                                                        7,
                                                        IDSEQUENCIAL,
                                                        IDUC,
                                                        DATA_PAGTO,
                                                        CODIGO_BARRA_FEBRABAN
                                                ) AS BARRA,
                                                ' ' AS LINHA_DIGITAVEL,
                                                (CASE WHEN TIPO_BARRA <> 1 THEN 'S' ELSE 'N' END) AS RECEBE_BLOQUETO,
                                                OUTRAS_FATURAS.*,
                                                CONSUMIDOR.INSCRICAO AS CPF_CNPJ_CONSUMIDOR,
                                                (
                                                    SELECT 
                                                        A.NOME
                                                    FROM 
                                                        AGENTEARRECADADOR A
                                                    WHERE 
                                                        A.IDAGENTE = OUTRAS_FATURAS.IDAGENTE
                                                ) AS NOME_AGENTE
                                                FROM 
                                                    OUTRAS_FATURAS, PARAM_COM_OUTROS, CONSUMIDOR
                                                WHERE 
                                                    IDPARAM = 1
                                                AND OUTRAS_FATURAS.IDCONSUMIDOR = CONSUMIDOR.IDCONSUMIDOR
                                                AND OUTRAS_FATURAS.ACAO = 'S'
                                                ) OFAT WHERE IDSEQUENCIAL = {0}"
                        , codigoSequencial)).ToList().FirstOrDefault();
        }

        public bool VerificarRestricao2ViaFatura(long codigoUc, int codigoConsumidor, int codigoFatura)
        {
            var sql = $@"SELECT SUM(Count) AS Count
                                        FROM (SELECT CAST(COUNT(*) AS NUMBER(9)) AS Count 
                                                FROM Uc_TrRestricao_Corte 
                                               WHERE permite_emissao_2via = 'N' 
                                                 AND tipo = 'I' 
                                                 AND iduc = {codigoUc}
                                              UNION ALL
                                              SELECT CAST(COUNT(*) AS NUMBER(9)) AS Count  
                                                FROM Consumidor_TrRestricao_Corte 
                                               WHERE permite_emissao_2via = 'N' 
                                                 AND tipo = 'I' 
                                                 AND idconsumidor = {codigoConsumidor}
                                               UNION ALL
                                              SELECT CAST(COUNT(*) AS NUMBER(9)) AS Count 
                                                FROM Fatura_Restricao_Corte 
                                               WHERE situacao = 1 
                                                 AND permite_emissao_2via = 'N' 
                                                 AND idcodfatura = {codigoFatura}
                                               UNION ALL
                                              SELECT CAST(COUNT(*) AS NUMBER(9)) AS Count
                                                FROM ATENDIMENTO,
                                                     ATENDIMENTO_CONFIG_AVISO
                                               WHERE PROCEDENTE NOT IN ('C','N','S','X')
                                                 AND ATENDIMENTO_CONFIG_AVISO.CLASSIFICACAO = ATENDIMENTO.CLASSIFICACAO
                                                 AND ATENDIMENTO_CONFIG_AVISO.SUBCLASSIFICACAO = ATENDIMENTO.SUBCLASSIFICACAO
                                                 AND ATENDIMENTO_CONFIG_AVISO.DETALHE = ATENDIMENTO.DETALHE
                                                 AND ATENDIMENTO_CONFIG_AVISO.BLOQUEAR_EMISSAO_2VIA = 'S'
                                                 AND ATENDIMENTO.IDUC = {codigoUc}
                                                 AND ATENDIMENTO.IDCONSUMIDOR = {codigoConsumidor}) T";

            // The outer SUM without GROUP BY always yields one row, and because COUNT is never
            // NULL, the sum is a number; any value above 0 means the second copy is blocked.
            return DbContextHelper.SqlQuery<CountDTO>(_contexto, sql).FirstOrDefault().Count > 0;
        }

        /// <summary>
        /// Follows the same pattern as AtualizarAtendimentoCrm2Via, but idtipo_servico comes from
        /// dto.CodigoTipoServico and origem is left unchanged. Requerente goes through Escapar, so
        /// a null Requerente is written as ''.
        /// </summary>
        public void AtualizarAtendimentoDeclaracaoQuitacaoDebitos(AtualizarAtendimentoQuitacaoDebitosDTO dto)
        {
            var dataInicial = TrazDataInicialAtendimento(dto.CodigoAtendimentoPai);

            var sql = $@"update atendimento
                 set iduc = {dto.CodigoUc},
                     data_inicial = to_date('{dataInicial.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss'),
                     descricao = '{Escapar(dto.Descricao)}',
                     procedente = '{Escapar(dto.Procedente)}',
                     classificacao = {dto.Classificacao},
                     subclassificacao = {dto.SubClassificacao},
                     idconsumidor = {dto.CodigoConsumidor},
                     requerente = '{Escapar(dto.Requerente)}',
                     inscricao_requerente = '{Escapar(dto.InscricaoRequerente)}',
                     servico_sem_uc = '{Escapar(dto.ServicoSemUc)}',
                     idtipologia = {dto.CodigoTipologia},
                     idtipo_servico = {dto.CodigoTipoServico},
                     data_final = sysdate,
                     data_limite_solucao = sysdate
               where idatendimento = {dto.CodigoAtendimento}";

            MultiBancoRepositorioBase.Executar(_contexto, sql);
        }

        /// <summary>
        /// Derives a start time from the child records of codigoAtendimentoPai, read newest id
        /// first. With no children it returns DateTime.Now on the application server; with exactly
        /// one, that child's DataInicial; with two or more, the DataFinal of the child just below
        /// the newest id. For children 40, 35 and 30, the result is the DataFinal of 35. The update
        /// methods write this value into data_inicial.
        /// </summary>
        public DateTime TrazDataInicialAtendimento(int codigoAtendimentoPai)
        {
            var sql = $@"select idatendimento as Id,
                                     data_inicial as DataInicial,
                                     data_final as DataFinal
                                from atendimento
                               where idatendimento_pai = {codigoAtendimentoPai}
                               order by idatendimento desc";

            var listaAtendimento = DbContextHelper.SqlQuery<AtendimentoDTO>(_contexto, sql).ToList();

            // This default is used when the parent has no children yet.
            DateTime dataInicial = DateTime.Now;

            if (listaAtendimento.Any())
            {
                var atendimento = listaAtendimento.FirstOrDefault();

                // With a single child there is no earlier sibling, so the child's own start time
                // is used.
                if (listaAtendimento.Count == 1)
                {
                    dataInicial = atendimento.DataInicial;
                }
                else
                {
                    // Because the list is sorted by id descending, the first id below the newest
                    // is the second element; that record's end time becomes the start time.
                    atendimento = listaAtendimento.Where(p => p.Id < atendimento.Id).FirstOrDefault();
                    dataInicial = atendimento.DataFinal;
                }
            }

            return dataInicial;
        }

        /// <summary>
        /// Follows the same pattern as the other parent-dated updates and also stores dto.Detalhe.
        /// Classification, ids and detalhe are written unquoted, so they must render as numbers.
        /// </summary>
        public void AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO dto)
        {
            var dataInicial = TrazDataInicialAtendimento(dto.CodigoAtendimentoPai);

            var sql = $@"update atendimento
                 set iduc = {dto.CodigoUc},
                     data_inicial = to_date('{dataInicial.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss'),
                     descricao = '{Escapar(dto.Descricao)}',
                     procedente = '{Escapar(dto.Procedente)}',
                     classificacao = {dto.Classificacao},
                     subclassificacao = {dto.SubClassificacao},
                     idconsumidor = {dto.CodigoConsumidor},
                     requerente = '{Escapar(dto.Requerente)}',
                     inscricao_requerente = '{Escapar(dto.InscricaoRequerente)}',
                     servico_sem_uc = '{Escapar(dto.ServicoSemUc)}',
                     idtipologia = {dto.CodigoTipologia},
                     data_final = sysdate,
                     data_limite_solucao = sysdate,
                     detalhe = {dto.Detalhe}
               where idatendimento = {dto.CodigoAtendimento}";

            MultiBancoRepositorioBase.Executar(_contexto, sql);
        }

        /// <summary>
        /// Returns the distinct Uc codes from listaUcs that have a reaviso with limite_corte today
        /// or later and origem other than 3. The consumer must also have an invoice with idagente 0
        /// linked to that reaviso number and due fewer than 90 days ago. An invoice due 100 days
        /// ago does not count, while one due in the future gives a negative difference and does. An
        /// empty listaUcs renders IN (), which Oracle rejects.
        /// </summary>
        public List<ResBuscaAvisosComFaturasAbertasDTO> BuscaAvisosComFaturasAbertas(int codigoConsumidor, List<long> listaUcs)
        {
            string sql = $@"select distinct(reaviso.iduc ) as CodigoUc
                                        from reaviso
                                       where exists (select 1 
                                                       from fatura,
                                                            contas_reaviso
                                                      where fatura.idcodfatura = contas_reaviso.idcodfatura
                                                        and fatura.idagente = 0
                                                        and fatura.idconsumidor = {codigoConsumidor}
                                                        and contas_reaviso.numero_reaviso = reaviso.numero_reaviso
                                                        and (trunc(sysdate, 'dd') - fatura.vcto) < 90)
                                         and reaviso.limite_corte >= trunc(sysdate, 'dd')
                                         and reaviso.origem <> 3
                                         and reaviso.iduc in ({string.Join(",", listaUcs)})";

            return DbContextHelper.SqlQuery<ResBuscaAvisosComFaturasAbertasDTO>(_contexto, sql).ToList();
        }

        /// <summary>
        /// Finds the atendimento ids linked to the inscricao through crm_solicitacao_fornec,
        /// crm_desligamento or crm_uc_autoleitura, crm_uc_add (matched on inscricao_usuario) or
        /// crm_troca_titularidade (matched on inscricao_novo_consu).
        /// </summary>
        public List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos(string inscricaoConsumidor)
        {
            var inscricao = Escapar(inscricaoConsumidor);

            // distinct removes the repeats that appear when one atendimento matches rows in
            // several joined tables.
            string sql = $@"select distinct atendimento.idatendimento as CodigoAtendimento
                                        from atendimento left join crm_solicitacao_fornec   on crm_solicitacao_fornec.idatendimento = atendimento.idatendimento
                                                         left join crm_desligamento         on crm_desligamento.idatendimento = atendimento.idatendimento
                                                         left join crm_uc_autoleitura       on crm_uc_autoleitura.idatendimento = atendimento.idatendimento
                                                         left join crm_uc_add               on crm_uc_add.idatendimento = atendimento.idatendimento
                                                         left join crm_troca_titularidade   on crm_troca_titularidade.idatendimento = atendimento.idatendimento
                                       where (crm_solicitacao_fornec.inscricao = '{inscricao}'
                                          or crm_desligamento.inscricao = '{inscricao}'
                                          or crm_uc_autoleitura.inscricao = '{inscricao}'
                                          or crm_uc_add.inscricao_usuario = '{inscricao}'
                                          or crm_troca_titularidade.inscricao_novo_consu = '{inscricao}')
                                         and (crm_solicitacao_fornec.idatendimento is not null 
                                          or crm_desligamento.idatendimento is not null 
                                          or crm_uc_autoleitura.idatendimento is not null
                                          or crm_uc_add.idatendimento is not null
                                          or crm_troca_titularidade.inscricao_novo_consu is not null)";

            return DbContextHelper.SqlQuery<ResBuscaAtendimentosComAnexos>(_contexto, sql).ToList();
        }

        public BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc)
        {
            // Returns the consumer name with the uc email and mobile number. When the Uc is not
            // found, an empty DTO is returned instead of null.
            return DbContextHelper.SqlQuery<BuscarDadosUcFaleConoscoDTO>(_contexto, $@" SELECT c.nome AS NomeRequerente, 
                                                                                                             uc.email AS EmailRequerente, 
                                                                                                             uc.fone_celular AS FoneCelular
                                                                                                        FROM uc
                                                                                                        JOIN consumidor c ON (c.idconsumidor = uc.idconsumidor)
                                                                                                       WHERE uc.iduc = {codigoUc}").FirstOrDefault() ?? new BuscarDadosUcFaleConoscoDTO();
        }

        public FormaEnvioDesligamentoDTO VerificaEnvioDesligamentoPorManobra()
        {
            // Reads the two sending settings from param_cod_sms. Only the first row is used, and
            // the result is null when the table is empty.
            string sql = $@"select forma_envio_deslig as FormaEnvioDesligamento,
                                            agrupa_envio_deslig as AgrupaEnvioDesligamento
                                       from param_cod_sms";

            return DbContextHelper.SqlQuery<FormaEnvioDesligamentoDTO>(_contexto, sql).FirstOrDefault();
        }

        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarManobrasDesligamentoProgramado(List<int> codigosDesligamentos)
        {
            // Loads the date windows and Uc of the given solicitacao_deslig ids. The list must be
            // non-empty, because it is joined into an IN clause.
            string sql = $@"select idsolicitacao_deslig as Id,
                                             data_inicial as DataInicio, 
                                             data_final as DataFinal,
                                             iduc as CodigoUc
                                        from solicitacao_deslig_datas
                                       where idsolicitacao_deslig in ({string.Join(",", codigosDesligamentos)})";

            return RepositorioUtils.SqlAlternativeQuery<DadosDesligamentosProgramadosDTO>(_contexto, sql).AsQueryable();
        }

        public List<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramadosPorEndereco(DesligamentosProgramadosPorEnderecoDTO dto)
        {
            // Selects solicitacao_deslig records with parecer A, or with parecer F and a
            // solicitacoes row of the same idprocesso in situacao 0, 1 or 2. The start day must be
            // today or later, and there is one row per linked uc.
            string sql = $@"SELECT solicitacao_deslig.idsolicitacao_deslig AS Id,
                                            solicitacao_deslig.data_inicio AS DataInicio,
                                            solicitacao_deslig.data_final AS DataFinal,   
                                            solicitacao_deslig.observacao AS Observacao,   
                                            uc.iduc AS CodigoUc,
                                            uc.cep AS Cep,
                                            pkg_Fat.f_trazEndereco(uc.idrua, uc.numero_endereco) AS Endereco
                                       FROM solicitacao_deslig
                                       JOIN solicitacao_deslig_cons ON (solicitacao_deslig.idsolicitacao_deslig = solicitacao_deslig_cons.idsolicitacao_deslig)
                                       JOIN uc ON (uc.iduc = solicitacao_deslig_cons.iduc)
                                      WHERE (solicitacao_deslig.parecer = 'A'  OR (solicitacao_deslig.parecer = 'F' AND EXISTS (SELECT 1
                                                                                                                                  FROM solicitacoes
                                                                                                                                 WHERE solicitacoes.idprocesso = solicitacao_deslig.idprocesso
                                                                                                                                   AND solicitacoes.situacao IN (0, 1, 2))))
                                        AND TRUNC(solicitacao_deslig.data_inicio, 'DD') >= TRUNC(SYSDATE, 'DD')";


            // The region condition is always applied, with CodigoMunicipio compared to idregiao.
            // Extra conditions are appended after the last WHERE condition, which works because
            // the SQL ends without ORDER BY.
            string filtroAdicional = $" and solicitacao_deslig.idregiao = {dto.CodigoMunicipio}";

            // For example, CodigoRua 5 with no CodigoBairro adds " and uc.idrua = 5" after the
            // region test.
            if (dto.CodigoRua.HasValue)
            {
                filtroAdicional = filtroAdicional + $" and uc.idrua = {dto.CodigoRua}";
            }

            if (dto.CodigoBairro.HasValue)
            {
                filtroAdicional = filtroAdicional + $" and uc.idbairro = {dto.CodigoBairro}";
            }
            

            // The conditions are added to the base query text in this order: region, street,
            // bairro.
            return RepositorioUtils.SqlAlternativeQuery<DadosDesligamentosProgramadosDTO>(_contexto, sql + filtroAdicional).ToList();
        }

        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramados(RecuperarDesligamentosProgramadosDTO dto)
        {
            var filtroAdicional = "";
            // Uses the same selection as RecuperarDesligamentosProgramadosPorEndereco, wrapped in
            // a CTE and without any region filter.
            string sql = $@"WITH SolicitacoesDesligamento AS (
                                           SELECT solicitacao_deslig.idsolicitacao_deslig AS Id,
                                           solicitacao_deslig.data_inicio AS DataInicio,
                                           solicitacao_deslig.data_final AS DataFinal,   
                                           solicitacao_deslig.observacao AS Observacao,   
                                           uc.iduc AS CodigoUc,
                                           uc.cep AS Cep,
                                           pkg_Fat.f_trazEndereco(uc.idrua, uc.numero_endereco) AS Endereco
                                      FROM solicitacao_deslig
                                      JOIN solicitacao_deslig_cons ON (solicitacao_deslig.idsolicitacao_deslig = solicitacao_deslig_cons.idsolicitacao_deslig)
                                      JOIN uc ON (uc.iduc = solicitacao_deslig_cons.iduc)
                                     WHERE (solicitacao_deslig.parecer = 'A'  OR (solicitacao_deslig.parecer = 'F' AND EXISTS (SELECT 1
                                                                                                                               FROM solicitacoes
                                                                                                                              WHERE solicitacoes.idprocesso = solicitacao_deslig.idprocesso
                                                                                                                                AND solicitacoes.situacao IN (0, 1, 2))))
                                       AND TRUNC(solicitacao_deslig.data_inicio, 'DD') >= TRUNC(SYSDATE, 'DD'))
                                    SELECT Id,
                                           DataInicio,
                                           DataFinal,
                                           Observacao,
                                           CodigoUc,
                                           Cep,
                                           Endereco
                                      FROM SolicitacoesDesligamento
                                     ";

            if (dto.CodigoUc.HasValue)
            {
                // The WHERE follows the CTE's outer FROM, so it tests the CTE output column
                // CodigoUc. Oracle stores that unquoted alias in upper case, which the unquoted
                // reference here matches. With no CodigoUc, every row of the CTE is returned.
                filtroAdicional = $" WHERE CodigoUc = {dto.CodigoUc.Value}";
            }
            
            sql = sql + filtroAdicional;

            return RepositorioUtils.SqlAlternativeQuery<DadosDesligamentosProgramadosDTO>(_contexto, sql).AsQueryable();
        }

        /// <summary>
        /// Follows the same pattern as the other parent-dated updates: data_inicial comes from
        /// TrazDataInicialAtendimento, data_final and data_limite_solucao are set to sysdate, and
        /// detalhe is stored from dto.
        /// </summary>
        public void AtualizarAtendimentoAlteracaoCadastral(AtualizarAtendimentoAlteracaoCadastralDTO dto)
        {
            var dataInicial = TrazDataInicialAtendimento(dto.CodigoAtendimentoPai);

            var sql = $@"update atendimento
                 set iduc = {dto.CodigoUc},
                     data_inicial = to_date('{dataInicial.ToString("dd/MM/yyyy HH:mm:ss")}','dd/mm/yyyy hh24:mi:ss'),
                     descricao = '{Escapar(dto.Descricao)}',
                     procedente = '{Escapar(dto.Procedente)}',
                     classificacao = {dto.Classificacao},
                     subclassificacao = {dto.SubClassificacao},
                     idconsumidor = {dto.CodigoConsumidor},
                     requerente = '{Escapar(dto.Requerente)}',
                     inscricao_requerente = '{Escapar(dto.InscricaoRequerente)}',
                     servico_sem_uc = '{Escapar(dto.ServicoSemUc)}',
                     idtipologia = {dto.CodigoTipologia},
                     data_final = sysdate,
                     data_limite_solucao = sysdate,
                     detalhe = {dto.Detalhe}
               where idatendimento = {dto.CodigoAtendimento}";

            MultiBancoRepositorioBase.Executar(_contexto, sql);
        }

        /// <summary>
        /// Reads V_Atendimento_Uc for a list of Uc codes passed as one comma-separated string.
        /// </summary>
        public List<VAtendimentoUc> VAtendimentoUc(string codigosUc)
        {
            // Each piece is trimmed and parsed as a long, so "1, 2" becomes "1,2" and only integer
            // values reach the IN list. Any non-numeric or empty piece, such as the trailing one
            // in "1,2,", throws FormatException. A null string throws NullReferenceException
            // before any SQL runs.
            var listaCodigosUc = string.Join(",", codigosUc.Split(',').Select(c => long.Parse(c.Trim())));

            var sql = $@"SELECT iduc AS Id,
	                                         Ruas_Tipo AS RuasTipo, 
	                                         Ruas_Nome AS RuasNome, 
	                                         Numero_Endereco AS NumeroEndereco, 
	                                         Micro_Geracao AS MicroGeracao, 
	                                         Tem_Auto_Leitura AS TemAutoLeitura, 
	                                         Ligado AS Ligado,
	                                         IdGrupoFat AS CodigoGrupoFat,
	                                         IdMotivoDeslig AS CodigoMotivoDeslig
                                        FROM V_Atendimento_Uc
                                       WHERE iduc in ({listaCodigosUc})";

            return RepositorioUtils.SqlAlternativeQuery<VAtendimentoUc>(_contexto, sql).ToList();
        }
    }
}
