/*
 * Writes the orders and their parts into six ERP tables. SavePedidos opens one connection and one
 * transaction and calls Save once per table. Each call is keyed by the CodigoPedido values of
 * listPedido, and nothing is committed until all six tables are written.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Models;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AlneVio.Application.Repositories
{
    public class PedidoRepository : Repository, IPedidoRepository
    {
        public PedidoRepository(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Saves the orders and their parts in one transaction; an order fetched again replaces its
        /// earlier rows.
        /// </summary>
        public async Task SavePedidos(List<Pedido> listPedido, List<Models.Item> listItem, List<Models.Cliente> listCliente, List<Models.DadosEntrega> listDadosEntrega, List<Models.DadosTransacao> listTransacao, List<Models.DadosTransporte> listDadosTransporte)
        {
            using var connection = Connection();
            // The connection is opened here rather than left to Dapper, because BeginTransaction
            // needs an open connection.
            await connection.OpenAsync();
            using var transaction = connection.BeginTransaction();
            // The deletes in every table are limited to these codes. For example, codes {1001,
            // 1002} clear those two orders' items, customers and other parts before the new rows
            // are inserted.
            var codigos = listPedido.Select(p => p.CodigoPedido).ToArray();

            await Save(connection, transaction, "pedido", listPedido, codigos);
            await Save(connection, transaction, "item", listItem, codigos);
            await Save(connection, transaction, "cliente", listCliente, codigos);
            await Save(connection, transaction, "dados_entrega", listDadosEntrega, codigos);
            await Save(connection, transaction, "dados_transacao", listTransacao, codigos);
            await Save(connection, transaction, "dados_transporte", listDadosTransporte, codigos);

            // Without Commit the transaction rolls back when it is disposed, so an exception in
            // any Save leaves all six tables as they were.
            transaction.Commit();
        }

        /// <summary>
        /// Replaces the rows of the given orders in one table; its columns are the model's
        /// properties.
        /// </summary>
        private static async Task Save<T>(IDbConnection connection, IDbTransaction transaction, string table, List<T> rows, int[] codigos)
        {
            // Every public property of T becomes a column of the same name, so the table needs a
            // column for each one. For example, Cliente gives Codigo, Nome, and so on up to
            // CodigoPedido.
            var columns = typeof(T).GetProperties().Select(p => p.Name).ToList();
            // The delete runs first and inside the transaction, so an order saved again replaces
            // its rows. ANY(@codigos) sends the int array as a single PostgreSQL array parameter.
            await connection.ExecuteAsync($"DELETE FROM {table} WHERE CodigoPedido = ANY(@codigos)", new { codigos }, transaction);
            // Given a list, Dapper runs the INSERT once per element and binds each @Name to that
            // element's property. An empty list inserts nothing.
            await connection.ExecuteAsync($"INSERT INTO {table} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", columns.Select(c => "@" + c))})", rows, transaction);
        }
    }
}
