using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Repositorio;
using Seldavio.NetCore.Repositorio.Base.Contextos;

// The caller's part: open ContextoBanco (here on SQLite in memory, in place of Oracle) and create
// its tables, then the stand-in schema of the Oracle host's other tables.
using var conexao = new SqliteConnection("DataSource=:memory:");
conexao.Open();
using var contexto = new ContextoBanco(new DbContextOptionsBuilder<Contexto>().UseSqlite(conexao).Options);
contexto.Database.EnsureCreated();
contexto.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "esquema.sql")));
Console.WriteLine($"Tabelas criadas: {contexto.Model.GetEntityTypes().Count()}");
