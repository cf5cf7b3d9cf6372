using AlneVio.Application.Contracts;
using AlneVio.Application.Models;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AlneVio.Application.Repositories
{
    public class NotaFiscalRepository : Repository, INotaFiscalRepository
    {
        public NotaFiscalRepository(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The invoices not yet sent.
        /// </summary>
        public async Task<List<NotaFiscal>> GetNFs()
        {
            using var connection = Connection();
            return (await connection.QueryAsync<NotaFiscal>("SELECT * FROM nota_fiscal WHERE NOT Enviado")).ToList();
        }

        /// <summary>
        /// Marks the invoice of order id as sent.
        /// </summary>
        public bool SaveNFStatus(long id)
        {
            using var connection = Connection();
            return connection.Execute("UPDATE nota_fiscal SET Enviado = true WHERE Pedido = @id", new { id }) > 0;
        }

        /// <summary>
        /// Gives the local order the status that its invoice carries.
        /// </summary>
        public bool SaveOrderStatus(long orderId)
        {
            using var connection = Connection();
            return connection.Execute("UPDATE pedido SET CodigoStatusPedido = nota_fiscal.StatusPedido FROM nota_fiscal WHERE nota_fiscal.Pedido = @orderId AND pedido.CodigoPedido = @orderId", new { orderId }) > 0;
        }
    }
}
