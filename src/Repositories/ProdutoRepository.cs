/*
 * Reads the produto and produto_preco tables whole for the product and price jobs, and flags
 * products by Id. Each method opens its own connection through the base class.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Models;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AlneVio.Application.Repositories
{
    public class ProdutoRepository : Repository, IProdutoRepository
    {
        public ProdutoRepository(string connectionString) : base(connectionString)
        {
        }

        public async Task<List<Produto>> GetProdutos()
        {
            using var connection = Connection();
            return (await connection.QueryAsync<Produto>("SELECT * FROM produto")).ToList();
        }

        public async Task<List<ProdutoPreco>> GetProdutoPrecos()
        {
            using var connection = Connection();
            return (await connection.QueryAsync<ProdutoPreco>("SELECT * FROM produto_preco")).ToList();
        }

        /// <summary>
        /// Marks the products the store already holds, so that the next send updates them.
        /// </summary>
        public async Task UpdateProdutos(List<int> produtoList)
        {
            using var connection = Connection();
            // Id holds text (the tests insert "300"), so the ints are sent as a string array; for
            // example, [300, 400] becomes {"300","400"}. An empty list updates no row.
            await connection.ExecuteAsync("UPDATE produto SET Atualiza = 1 WHERE Id = ANY(@ids)", new { ids = produtoList.Select(id => id.ToString()).ToArray() });
        }
    }
}
