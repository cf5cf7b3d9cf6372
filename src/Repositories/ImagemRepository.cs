/*
 * Reads the image table for the image job, sorted in SQL, and splits it into one list per product
 * variation.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Models;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AlneVio.Application.Repositories
{
    public class ImagemRepository : Repository, IImagemRepository
    {
        public ImagemRepository(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// One inner list for each product code and variation, in Posicao order.
        /// </summary>
        public async Task<List<List<Imagem>>> GetImagens()
        {
            using var connection = Connection();
            var imagens = await connection.QueryAsync<Imagem>("SELECT * FROM imagem ORDER BY Codigo, Variacao, Posicao");
            // GroupBy keeps the order in which groups and rows first appear, so the ORDER BY
            // decides the order inside each list. For example, rows for 400/40001 at Posicao 2 and
            // then 1 come back as one list, with 1 first.
            return imagens.GroupBy(i => new { i.Codigo, i.Variacao }).Select(g => g.ToList()).ToList();
        }
    }
}
