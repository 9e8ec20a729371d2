/*
 * Lists the most recent service requests for a consumer unit, a consumer, or both, using SQL
 * assembled piece by piece. The query runs through MultiBancoRepositorioBase.SqlQuery on the
 * Contexto given to the constructor. An inner query maps each SOLICITACOES row to display fields
 * and takes the optional filters and the sort. An outer query then caps the row count. Rows are
 * read as HistoricoSolicitacoes and copied into HistoricoSolicitacoesDTO.
 */
using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.AppConsumidor
{
    public class RepHistoricoSolicitacoes : RepCon<HistoricoSolicitacoes>, IRepHistoricoSolicitacoes
    {

        private readonly Contexto _contexto;

        public RepHistoricoSolicitacoes(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }



        public List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor)
        {
            try
            {
                // SITUACAO 0, 1, 2 and 4 get named states; any other value, including 3 or null,
                // is shown as 'Serviço concluído'. The two scalar subqueries give null when there
                // is no matching TIPO_SERVICO or ATENDIMENTO row.
                string aux = @"SELECT *
                                        FROM (
                                               SELECT
                                                   IDSOLICITACAO as CodigoSolicitacao,
                                                   IDUC as CodigoUc,
                                                   REQUERENTE as Requerente,
                                                   (SELECT NOME
                                                      FROM TIPO_SERVICO
                                                     WHERE TIPO_SERVICO.IDSERVICO = SOLICITACOES.IDSERVICO)
                                                      AS NomeServico,
                                                   DESCRICAO as Descricao,
                                                   DATA_SOL as DataSol,
                                                   CASE
                                                      WHEN SITUACAO = 0 THEN 'Em aberto'
                                                      WHEN SITUACAO = 1 THEN 'Encaminhado'
                                                      WHEN SITUACAO = 2 THEN 'Em execução'
                                                      WHEN SITUACAO = 4 THEN 'Cancelado'
                                                      ELSE 'Serviço concluído' END AS NomeSituacao,
                                                      (SELECT IDATENDIMENTO
                                                         FROM ATENDIMENTO
                                                        WHERE ATENDIMENTO.IDSOLICITACAO = SOLICITACOES.IDSOLICITACAO) AS codigoatendimento
                                                FROM SOLICITACOES ";

                // With both filters null no WHERE is added, so the latest requests across all
                // units are returned.
                if (codigoUc != null || codigoConsumidor != null)
                {

                    // Example: codigoUc 5 and codigoConsumidor 7 produce "WHERE IDUC = 5 AND
                    // IDCONSUMIDOR = 7"; with only one of them set, only that condition appears.
                    aux += " WHERE ";
                    if (codigoUc != null)
                    {

                        aux += string.Format(@"IDUC = {0}", codigoUc.Value);
                        if (codigoConsumidor != null)
                        {
                            aux += " AND ";
                        }
                    }

                    if (codigoConsumidor != null)
                    {
                        aux += string.Format("IDCONSUMIDOR = {0}", codigoConsumidor.Value);

                    }
                }

                // ORDER BY sits inside the subquery because Oracle assigns ROWNUM before ordering
                // within one query. Here the rows are sorted first, so qtdServicos 10 returns the
                // ten newest requests. A value of 0 or less returns none.
                aux += string.Format(@" ORDER BY DATA_SOL DESC )
                          WHERE ROWNUM <= {0}"
                , qtdServicos);


                // The rows are read as the entity type, whose CodigoAtendimento may be null, and
                // then copied.
                var listaSolicitacoes = MultiBancoRepositorioBase.SqlQuery<HistoricoSolicitacoes>(_contexto, aux).ToList();

                List<HistoricoSolicitacoesDTO> resultado = new List<HistoricoSolicitacoesDTO>();

                if (listaSolicitacoes != null)
                {
                    // A request with no service record yet has CodigoAtendimento 0.
                    resultado = listaSolicitacoes.Select(x => new HistoricoSolicitacoesDTO
                    {
                        CodigoSolicitacao = x.CodigoSolicitacao,
                        CodigoAtendimento = x.CodigoAtendimento ?? 0,
                        CodigoUc = x.CodigoUc,
                        Requerente = x.Requerente,
                        NomeServico = x.NomeServico,
                        Descricao = x.Descricao,
                        DataSol = x.DataSol,
                        NomeSituacao = x.NomeSituacao,
                    }).ToList();

                }
                else
                {
                    resultado = new List<HistoricoSolicitacoesDTO>();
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
