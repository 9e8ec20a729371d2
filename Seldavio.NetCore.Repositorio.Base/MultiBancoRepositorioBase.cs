using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Seldavio.NetCore.Repositorio.Base
{
    /// <summary>
    /// Raw SQL on the context's own connection, in any database the context is configured for.
    /// </summary>
    public static class MultiBancoRepositorioBase
    {
        /// <summary>
        /// Runs the query and maps each row onto a new T: each column fills the settable property
        /// of the same name, ignoring case, converted to the property's type. Null leaves the
        /// default; columns with no property are ignored.
        /// </summary>
        public static List<T> SqlQuery<T>(this DbContext contexto, string sql) where T : new()
        {
            var propriedades = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite)
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            var lista = new List<T>();

            using (var cmd = CriarComando(contexto, sql))
            using (var leitor = cmd.ExecuteReader())
            {
                while (leitor.Read())
                {
                    var linha = new T();
                    for (var coluna = 0; coluna < leitor.FieldCount; coluna++)
                    {
                        if (leitor.IsDBNull(coluna) || !propriedades.TryGetValue(leitor.GetName(coluna), out var propriedade))
                        {
                            continue;
                        }

                        propriedade.SetValue(linha, Converter(leitor.GetValue(coluna), propriedade.PropertyType));
                    }

                    lista.Add(linha);
                }
            }

            return lista;
        }

        /// <summary>
        /// Runs the text unchanged (braces included) and returns the number of rows affected.
        /// </summary>
        public static int Executar(this DbContext contexto, string sql)
        {
            using (var cmd = CriarComando(contexto, sql))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first column of the first row, as the sequences' nextval is read.
        /// </summary>
        internal static object Escalar(DbContext contexto, string sql)
        {
            using (var cmd = CriarComando(contexto, sql))
            {
                return cmd.ExecuteScalar();
            }
        }

        private static System.Data.Common.DbCommand CriarComando(DbContext contexto, string sql)
        {
            contexto.Database.OpenConnection();
            var cmd = contexto.Database.GetDbConnection().CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = contexto.Database.CurrentTransaction?.GetDbTransaction();
            return cmd;
        }

        private static object Converter(object valor, Type tipo)
        {
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (tipo.IsEnum)
            {
                return Enum.ToObject(tipo, Convert.ToInt64(valor));
            }

            return tipo.IsInstanceOfType(valor) ? valor : Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
        }
    }
}
