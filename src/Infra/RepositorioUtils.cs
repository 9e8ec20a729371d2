/*
 * Runs raw SQL text on the DbContext's own connection and turns the reader's output into single
 * values, lists or mapped objects. The four typed single-value methods all go through
 * SqlQueryRetornaValor, which reads one cell. The three list methods go through
 * SqlQueryListaValor, which reads the first column of every row. SqlAlternativeQuery maps every
 * column of every row onto properties of T by name. Each path opens the connection through
 * Database.OpenConnection just before executing and disposes only the command and reader, leaving
 * the connection for the context to manage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace Repositorio.Infra
{
    /// <summary>
    /// Raw-SQL helpers that run on the context's own connection; all but SqlAlternativeQuery read
    /// only the first column.
    /// </summary>
    public static class RepositorioUtils
    {
        /// <summary>
        /// The helper returns 0 on any read failure, so an empty result gives 0 here rather than an
        /// exception. Convert.ToInt32 also parses a string cell, so "42" becomes 42.
        /// </summary>
        public static int SqlQueryRetornaIntValor(this DbContext entidades, string sql)
        {
            dynamic rtn = SqlQueryRetornaValor(entidades, sql);
            
            return Convert.ToInt32(rtn);
        }

        /// <summary>
        /// An empty result or a null cell comes back as the boxed int 0, so this returns "0", not
        /// null or an empty string.
        /// </summary>
        public static string SqlQueryRetornaStringValor(this DbContext entidades, string sql)
        {
            dynamic rtn = SqlQueryRetornaValor(entidades, sql);

            return rtn.ToString();
        }

        /// <summary>
        /// On an empty result or a null cell the helper yields int 0, and Convert.ToDateTime
        /// rejects an int with InvalidCastException. Callers therefore need a query that returns a
        /// non-null date.
        /// </summary>
        public static DateTime SqlQueryRetornaDateTimeValor(this DbContext entidades, string sql)
        {
            dynamic rtn = SqlQueryRetornaValor(entidades, sql);

            return Convert.ToDateTime(rtn);
        }

        /// <summary>
        /// Double cells already arrive as decimal from the helper, and a null or empty result gives
        /// 0m.
        /// </summary>
        public static decimal SqlQueryRetornaDecimalValor(this DbContext entidades, string sql)
        {
            dynamic rtn = SqlQueryRetornaValor(entidades, sql);

            return Convert.ToDecimal(rtn);
        }

        /// <summary>
        /// Returns the first column of the first row. Double values become decimal. Any error in
        /// reading it, including an empty result or a null value, returns 0 instead of throwing.
        /// </summary>
        private static object SqlQueryRetornaValor(DbContext entidades, string sql)
        {
            using (var cmd = entidades.Database.GetDbConnection().CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;

                // ExecuteReader needs an open connection, so this goes through EF Core's
                // OpenConnection after the command is built and before it runs.
                entidades.Database.OpenConnection();

                using (var rtn = cmd.ExecuteReader())
                {
                    try
                    {
                        // The return value of Read is ignored. On an empty result, the rtn[0]
                        // access below throws and the catch returns 0.
                        rtn.Read();
                        // Doubles are detected by their runtime type name. A cell holding 2.5 has
                        // type System.Double, whose lower-cased name contains "double", so 2.5m is
                        // returned. A null cell is System.DBNull and falls through to the next
                        // line.
                        if (rtn[0].GetType().ToString().ToLower().IndexOf("double", 0) != -1)
                        {
                            return Convert.ToDecimal(rtn[0]);
                        }

                        // A null cell becomes the boxed int 0 whatever the column's type.
                        return rtn.IsDBNull(0) ? 0 : rtn[0];
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                }
            }
        }

        public static List<string> SqlQueryRetornaListaStringValor(this DbContext entidades, string sql)
        {
            return SqlQueryListaValor(entidades, sql).Cast<string>().ToList();
        }

        /// <summary>
        /// Cast only unboxes and does not convert, so every cell must already be a boxed int. A
        /// long or decimal cell, or a DBNull from a null row, makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static List<int> SqlQueryRetornaListaIntValor(this DbContext entidades, string sql)
        {
            return SqlQueryListaValor(entidades, sql).Cast<int>().ToList();
        }

        public static List<decimal> SqlQueryRetornaListaDecimalValor(this DbContext entidades, string sql)
        {
            return SqlQueryListaValor(entidades, sql).Cast<decimal>().ToList();
        }

        /// <summary>
        /// Unlike the single-value reader, this reads every row and does not catch errors. An empty
        /// result gives an empty list, and null cells are added as DBNull.Value.
        /// </summary>
        private static List<object> SqlQueryListaValor(DbContext entidades, string sql)
        {
            var rtn = new List<object>();

            using (var cmd = entidades.Database.GetDbConnection().CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;

                entidades.Database.OpenConnection();

                using (var retorno = cmd.ExecuteReader())
                {
                    while (retorno.Read())
                    {
                        if (retorno[0].GetType().ToString().ToLower().IndexOf("double",0) != -1)
                        {
                            rtn.Add(Convert.ToDecimal(retorno[0]));
                        }
                        else
                        {
                            rtn.Add(retorno[0]);
                        }
                    }

                    return rtn;
                }
            }
        }

        /// <summary>
        /// Each element of parametros is handed to Parameters.Add as it is, so callers pass
        /// parameter objects made for the connection's provider. T needs a public parameterless
        /// constructor because one instance is built per row.
        /// </summary>
        public static List<T> SqlAlternativeQuery<T>(this DbContext entidades, string sql, params object[] parametros)
            where T : class, new()
        {
            using (var cmd = entidades.Database.GetDbConnection().CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;

                if (parametros.Any())
                {
                    foreach (var parametro in parametros)
                    {
                        cmd.Parameters.Add(parametro);
                    }
                }

                entidades.Database.OpenConnection();

                using (var rtn = cmd.ExecuteReader())
                {
                    var entidade = new List<T>();
                    var tipoEntidade = new T().GetType();
                    // DeclaredOnly limits matching to properties declared on T itself, so
                    // inherited properties are never filled. Non-public properties are included.
                    var colunaPropriedade = tipoEntidade.GetProperties(BindingFlags.NonPublic |
                                                                       BindingFlags.Instance |
                                                                       BindingFlags.Public |
                                                                       BindingFlags.DeclaredOnly).ToList();

                    while (rtn.Read())
                    {
                        var umaEntidade = new T();
                        for (var coluna = 0; coluna < rtn.FieldCount; coluna++)
                        {
                            var nomeColuna = rtn.GetName(coluna);
                            // Column and property names are compared in lower case, so a column
                            // NOME fills a property Nome. Columns with no matching property are
                            // skipped.
                            var propriedade = colunaPropriedade.FirstOrDefault(a => a.Name.ToLower().Equals(nomeColuna.ToLower()));

                            if (propriedade != null)
                            {
                                // DBNull becomes null. For numeric, bool and enum properties
                                // Convert then turns null into 0 or false, so nullable numeric and
                                // bool properties never receive null.
                                var valorObjeto = (rtn.IsDBNull(coluna)) ? null : rtn[coluna];

                                // Strings and any type not listed keep the raw cell value, so its
                                // runtime type must match the property. A decimal cell holding 7
                                // becomes 7 for an int property.
                                var valorConvertido = (propriedade.PropertyType == typeof(int) || propriedade.PropertyType == typeof(int?))
                                    ? Convert.ToInt32(valorObjeto)
                                    : (propriedade.PropertyType == typeof(long) || propriedade.PropertyType == typeof(long?))
                                        ? Convert.ToInt64(valorObjeto)
                                        : (propriedade.PropertyType == typeof(decimal) || propriedade.PropertyType == typeof(decimal?))
                                            ? Convert.ToDecimal(valorObjeto)
                                            : (propriedade.PropertyType == typeof(double) || propriedade.PropertyType == typeof(double?))
                                                ? Convert.ToDouble(valorObjeto)
                                                : (propriedade.PropertyType == typeof(bool) || propriedade.PropertyType == typeof(bool?))
                                                    ? Convert.ToBoolean(valorObjeto)
                                                    : (propriedade.PropertyType.IsEnum)
                                                        ? Convert.ToInt32(valorObjeto)
                                                        : valorObjeto;

                                propriedade.SetValue(umaEntidade, valorConvertido);
                            }
                        }

                        // Every row adds one object, even when no column matched. Such an object
                        // keeps its constructor defaults.
                        entidade.Add(umaEntidade);
                    }

                    return entidade;
                }
            }
        }
    }
}
