using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Repositorio.Base.Contextos;

namespace Repositorio.Tests
{
    /// <summary>
    /// ContextoBanco on a private SQLite database in memory, with the mapped tables created and the
    /// stand-in schema of the Oracle host's other tables applied.
    /// </summary>
    public sealed class BancoTeste : IDisposable
    {
        private readonly SqliteConnection _conexao = new SqliteConnection("DataSource=:memory:");

        public BancoTeste()
        {
            _conexao.Open();
            Contexto = new ContextoBanco(new DbContextOptionsBuilder<Contexto>().UseSqlite(_conexao).Options);
            Contexto.Database.EnsureCreated();
            Contexto.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "esquema.sql")));
        }

        public ContextoBanco Contexto { get; }

        public void Dispose()
        {
            Contexto.Dispose();
            _conexao.Dispose();
        }
    }
}
