/*
 * Reads the whole estoque table, with no filter, for the stock job. Dapper maps each column to the
 * Estoque property of the same name and opens and closes the connection within the call.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Models;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AlneVio.Application.Repositories
{
    public class EstoqueRepository : Repository, IEstoqueRepository
    {
        public EstoqueRepository(string connectionString) : base(connectionString)
        {
        }

        public async Task<List<Estoque>> GetEstoque()
        {
            using var connection = Connection();
            return (await connection.QueryAsync<Estoque>("SELECT * FROM estoque")).ToList();
        }
    }
}
