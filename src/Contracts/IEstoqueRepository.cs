/*
 * Data-access contract whose single method loads stock records asynchronously as a list.
 */
using AlneVio.Application.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneVio.Application.Contracts
{
    public interface IEstoqueRepository
    {
        Task<List<Estoque>> GetEstoque();
    }
}
