/*
 * Inserts a process by calling an Oracle stored procedure instead of adding an entity to the
 * context, then returns the number the procedure writes back. Inserir builds one named
 * OracleParameter per DTO field and runs the call through ExecuteSqlRaw on the context. It then
 * reads the single InputOutput parameter after the call completes.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using Devart.Data.Oracle;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.ModuloGeral
{
    public class RepProcesso : RepCad<Processo>, IRepProcesso
    {
        /// <summary>
        /// The same Contexto instance given to the base class, kept here to reach Database for raw
        /// SQL.
        /// </summary>
        private readonly Contexto _contexto;

        public RepProcesso(Contexto contexto) : base(contexto)
        {
            _contexto = contexto;
        }

        public int Inserir(GerarProcessoDTO dto)
        {
            // Only seeds the InputOutput parameter with 0; the method returns the parameter's
            // value after the call, not this variable.
            var ret = 0;
            // Each :name placeholder must match the name of an OracleParameter below, because the
            // values are bound by name.
            var sql =
                "call pkg_processos.sp_grava_processo(:anProcessoOrigem, :anTipoProcesso, :anEtapa, :adDataAbertura, :avTitulo, :avInteressado, :avEndereco, :avBairro, :avCidade, :avObservacao, :anIdcodcons, :anProcesso, :anidconsumidor)";
            
            var paramProcessoOrigem = new OracleParameter("anProcessoOrigem", OracleDbType.Integer, dto.ProcessoOrigem, ParameterDirection.Input);
            var paramTipoProcesso = new OracleParameter("anTipoProcesso", OracleDbType.Integer, dto.TipoProcesso, ParameterDirection.Input);
            var paramEtapa = new OracleParameter("anEtapa", OracleDbType.Integer, dto.EtapaProcesso, ParameterDirection.Input);
            var paramDataAbertura = new OracleParameter("adDataAbertura", OracleDbType.DateTime, dto.DataAbertura, ParameterDirection.Input);
            var paramTitulo = new OracleParameter("avTitulo", OracleDbType.VarChar, dto.Titulo, ParameterDirection.Input);
            var paramInteressado = new OracleParameter("avInteressado", OracleDbType.VarChar, dto.Interessado, ParameterDirection.Input);
            var paramEndereco = new OracleParameter("avEndereco", OracleDbType.VarChar, dto.Endereco, ParameterDirection.Input);
            var paramBairro = new OracleParameter("avBairro", OracleDbType.VarChar, dto.Bairro, ParameterDirection.Input);
            var paramCidade = new OracleParameter("avCidade", OracleDbType.VarChar, dto.Cidade, ParameterDirection.Input);
            var paramObservacao = new OracleParameter("avObservacao", OracleDbType.VarChar, dto.Observacao, ParameterDirection.Input);
            var paramIdCodCons = new OracleParameter("anIdcodcons", OracleDbType.Integer, dto.CodigoUc, ParameterDirection.Input);
            // InputOutput, so the procedure can overwrite the 0 sent in with the new process
            // number.
            var paramProcesso = new OracleParameter("anProcesso", OracleDbType.Integer, ret, ParameterDirection.InputOutput);
            var paramIdConsumidor = new OracleParameter("anidconsumidor", OracleDbType.Integer, dto.CodigoConsumidor, ParameterDirection.Input);

            _contexto.Database.ExecuteSqlRaw(sql, paramProcessoOrigem, paramTipoProcesso, paramEtapa, paramDataAbertura, 
                paramTitulo, paramInteressado, paramEndereco, paramBairro, paramCidade, paramObservacao, 
                paramIdCodCons, paramProcesso, paramIdConsumidor);
            
            // Read after ExecuteSqlRaw returns. By then the provider has copied the procedure's
            // output into Value, so a procedure that sets 57 makes the method return 57.
            return  Convert.ToInt32(paramProcesso.Value);
        }
    }
}
