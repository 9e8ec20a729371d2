/*
 * Stores ContratoAdesaoImpressao rows and assigns their ids itself, taking the larger of the
 * stored maximum and the maximum among entities the context already tracks. It also reads and
 * updates the contract-printing and attendance tables with raw SQL. Inserts must go through the
 * Inserir override so the id is set before the base insert runs. The attendance update takes its
 * start date from the injected IRepUc, and both members share the same Contexto.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;
using Dominio.ModuloGeral.Contratos;
using Dominio.ModuloGeral;
using System.Collections.Generic;

namespace Repositorio.ModuloGeral.Contratos
{
    public class RepContratoAdesaoImpressao : RepCad<ContratoAdesaoImpressao>, IRepContratoAdesaoImpressao
    {
        private readonly Contexto _contexto;
        private readonly IRepUc _repUc;

        public RepContratoAdesaoImpressao(Contexto contexto, IRepUc repUc) : base(contexto)
        {
            _contexto = contexto;
            _repUc = repUc;
        }

        /// <summary>
        /// The tenant-sequence step sets nothing. Ids come from GeraIdContratoAdesaoImpressao,
        /// called in Inserir.
        /// </summary>
        public override void GeraIdSequenceTenant(ContratoAdesaoImpressao obj)
        {
            // Intencionalmente vazio.
        }

        public override string Sequence()
        {
            // Intencionalmente vazio.
            return string.Empty;
        }

        /// <summary>
        /// Counting local entities lets several inserts made before SaveChanges get distinct ids.
        /// With a database maximum of 10 and tracked ids 11 and 12, the new id is 13. With both
        /// sets empty, the id is 1.
        /// </summary>
        public void GeraIdContratoAdesaoImpressao(ContratoAdesaoImpressao obj)
        {
            var idBanco = 0;
            // The Any checks come first because Max over an empty set throws.
            if (_contexto.Set<ContratoAdesaoImpressao>().AsNoTracking().Any())
            {
                idBanco = _contexto.Set<ContratoAdesaoImpressao>().AsNoTracking().Max(p => p.Id);
            }

            var idLocal = 0;
            if (_contexto.Set<ContratoAdesaoImpressao>().Local.Any())
            {
                idLocal = _contexto.Set<ContratoAdesaoImpressao>().Local.Max(p => p.Id);
            }

            if (idBanco > idLocal)
            {
                obj.Id = idBanco + 1;
            }
            else
            {
                obj.Id = idLocal + 1;
            }
        }

        public override void Inserir(ContratoAdesaoImpressao obj)
        {
            GeraIdContratoAdesaoImpressao(obj);

            base.Inserir(obj);
        }

        /// <summary>
        /// Returns the contracts of one unit and consumer whose printed flag is N or S. The join to
        /// processos drops contracts with no matching process. The nameof aliases make the column
        /// names match the DTO properties.
        /// </summary>
        public List<ContratoAdesaoImpressaoDTO> RecuperarContratosPendentesDeImpressaoCrm(long CodigoUc, int CodigoConsumidor)
        {
            var sqlRecuperarContratosPendentesDeImpressaoCrm =
                $@"select c.idsequencial as {nameof(ContratoAdesaoImpressaoDTO.CodigoSequencial)},
                          c.idprocesso as {nameof(ContratoAdesaoImpressaoDTO.CodigoProcesso)},
                          c.origem_contrato as {nameof(ContratoAdesaoImpressaoDTO.OrigemContrato)},
                          c.contrato_impresso as {nameof(ContratoAdesaoImpressaoDTO.ContratoImpresso)},
                          c.datahora as {nameof(ContratoAdesaoImpressaoDTO.DataHora)}
                     from contrato_adesao_impressao c join processos p on c.idprocesso = p.idprocesso
                    where c.iduc = {CodigoUc}
                      and c.idconsumidor = {CodigoConsumidor}
                      and c.contrato_impresso in ('N','S')";
            return _contexto.SqlQuery<ContratoAdesaoImpressaoDTO>(sqlRecuperarContratosPendentesDeImpressaoCrm).ToList();
        }

        public void ConfirmarImpressaoContratoAneel(ConfirmarImpressaoContratoAneelDTO dto)
        {
            // Marks one contract, chosen by its sequential id, as printed. It records the location
            // as the enum's underlying integer (GetHashCode of an enum), the database's clock time
            // and a fixed user.
            var sqlConfirmarImpressaoContratoAneel =
                $@"update contrato_adesao_impressao
                      set local_impressao = {EnumContratoAdesaoImpressaoLocalImpressao.AgenciaG2.GetHashCode()},
                          contrato_impresso = 'S',
                          datahora_impressao = sysdate,
                          usuario_impressao = 'AGENCIAG2'
                    where idsequencial = {dto.Id}";

            _contexto.Executar(sqlConfirmarImpressaoContratoAneel);
        }

        public void AtualizarAtendimentoImpressaoContratoAneel(AtualizarAtendimentoImpressaoContratoAneelDTO dto)
        {
            // The parent attendance's start date is read first and copied into this attendance. It
            // is formatted as day/month/year with 24-hour time so it matches the to_date mask.
            var dataInicialAtendimentoPai = _repUc.TrazDataInicialAtendimento(dto.CodigoAtendimentoPai);

            // ExecuteSqlInterpolated sends each interpolated value as a parameter. The booleans go
            // through Convert.ToString, so they arrive as "True" or "False".
            _contexto.Database.ExecuteSqlInterpolated(
                $@"update atendimento
                      set iduc = {dto.CodigoUc},
                          data_inicial = to_date({dataInicialAtendimentoPai.ToString("dd/MM/yyyy HH:mm:ss")},'dd/mm/yyyy hh24:mi:ss'),
                          descricao = {dto.Descricao},
                          procedente = {Convert.ToString(dto.Procedente)},
                          classificacao = {dto.Classificacao},
                          subclassificacao = {dto.SubClassificacao},
                          detalhe = {dto.Detalhe},
                          idconsumidor = {dto.CodigoConsumidor},
                          requerente = {dto.Requerente},
                          inscricao_requerente = {dto.InscricaoRequerente},
                          servico_sem_uc = {Convert.ToString(dto.ServicoSemUc)},
                          idtipologia = {dto.CodigoTipologia},
                          idtipo_servico = {dto.CodigoTipoServicoIndger},
                          data_final = sysdate,
                          data_limite_solucao = sysdate
                    where idatendimento = {dto.CodigoAtendimento}");
        }
    }
}
