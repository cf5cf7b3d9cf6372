/*
 * Data-access contract that loads products and product prices asynchronously and updates products
 * given a list of integers.
 */
using AlneVio.Application.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneVio.Application.Contracts
{
    public interface IProdutoRepository
    {
        Task<List<Produto>> GetProdutos();
        Task<List<ProdutoPreco>> GetProdutoPrecos();
        Task UpdateProdutos(List<int> produtoList);
    }
}
