/*
 * Data-access contract that loads images asynchronously, already grouped as a list of lists.
 */
using AlneVio.Application.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneVio.Application.Contracts
{
    public interface IImagemRepository
    {
        Task<List<List<Imagem>>> GetImagens();
    }
}
