using AlneVio.Application.Core;
using Dapper;
using Npgsql;
using StoreApi;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlneVio.Application.Tests
{
    /// <summary>
    /// What the jobs run against: the store stand-in at the URL setting, the rate limit started,
    /// and the test database.
    /// </summary>
    public class LojaFixture : IDisposable
    {
        public StoreServer Loja { get; }

        public LojaFixture()
        {
            var pedidos = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pedidos.json");
            Loja = new StoreServer(ConfigurationManager.AppSettings["URL"], ConfigurationManager.AppSettings["Token"], pedidos);
            Loja.Start();
            Global.start();
        }

        public static string ConnectionString => ConfigurationManager.ConnectionStrings["ERP"].ConnectionString;

        /// <summary>
        /// The file that Log writes, beside the program's assembly.
        /// </summary>
        public static string LogFile => Path.Combine(Path.GetDirectoryName(typeof(Log).Assembly.Location), "LOG");

        /// <summary>
        /// An empty database from db/schema.sql and an empty C:/Temp.
        /// </summary>
        public void Reset()
        {
            Execute("DROP SCHEMA public CASCADE; CREATE SCHEMA public;" + File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            if (Directory.Exists("C:/Temp"))
            {
                Directory.Delete("C:/Temp", true);
            }
            Directory.CreateDirectory("C:/Temp");
            File.Delete(LogFile);
        }

        /// <summary>
        /// Runs a job while the store's URL answers each request body with the status and body
        /// that answer gives, in place of the stand-in, which starts again afterwards.
        /// </summary>
        public async Task RunAgainst(Func<string, (int Status, string Body)> answer, Func<Task> job)
        {
            Loja.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["URL"]);
            listener.Start();
            _ = Task.Run(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var (status, body) = answer(new StreamReader(context.Request.InputStream).ReadToEnd());
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            try
            {
                await job();
            }
            finally
            {
                listener.Close();
                Loja.Start();
            }
        }

        public static void Execute(string sql, object param = null)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Execute(sql, param);
        }

        public static T Scalar<T>(string sql, object param = null)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            return connection.ExecuteScalar<T>(sql, param);
        }

        public static void InsertProduto(string id, string cor, long tam, string imagemA = null)
        {
            Execute("INSERT INTO produto (Id, GradeCor, GradeProduto, Atualiza, Descricao, Detalhamento, DataInclusao, NcmOrigem, ImagemA) VALUES (@id, @cor, @tam, 0, 'Produto ' || @id, 'Detalhe', now(), '0', @imagemA)", new { id, cor, tam, imagemA });
        }

        public void Dispose()
        {
            Loja.Stop();
        }
    }

    [CollectionDefinition("Loja")]
    public class LojaCollection : ICollectionFixture<LojaFixture>
    {
    }
}
