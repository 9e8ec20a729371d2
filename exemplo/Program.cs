using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Dominio.Atendimentos;
using Repositorio;
using Repositorio.Atendimentos;
using Seldavio.NetCore.Repositorio.Base.Contextos;

// The caller's part: open ContextoBanco (here on SQLite in memory, in place of Oracle) and create
// its tables, then the stand-in schema of the Oracle host's other tables.
using var conexao = new SqliteConnection("DataSource=:memory:");
conexao.Open();
using var contexto = new ContextoBanco(new DbContextOptionsBuilder<Contexto>().UseSqlite(conexao).Options);
contexto.Database.EnsureCreated();
contexto.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "esquema.sql")));

// Register two second-copy requests: the repository numbers them, the caller saves.
var rep2Via = new RepCrm2Via(contexto);
rep2Via.Inserir(new Crm2Via { CodigoUc = 1001, AnoMes = new DateTime(2024, 5, 1), DataHora = DateTime.Now, Fone = "11999990000", UsuarioAnalise = "PORTAL" });
rep2Via.Inserir(new Crm2Via { CodigoUc = 1002, AnoMes = new DateTime(2024, 6, 1), DataHora = DateTime.Now, Fone = "11988880000", UsuarioAnalise = "PORTAL" });
contexto.SaveChanges();

foreach (var via in rep2Via.Recuperar().OrderBy(x => x.Id))
{
    Console.WriteLine($"2a via {via.Id}: UC {via.CodigoUc}, {via.AnoMes:MM/yyyy}, fone {via.Fone}");
}
