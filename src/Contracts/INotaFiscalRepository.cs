/*
 * Data-access contract: GetNFs loads invoices asynchronously, while the two synchronous calls
 * record status by invoice id or order id.
 */
using AlneVio.Application.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneVio.Application.Contracts
{
    public interface INotaFiscalRepository
    {
        Task<List<NotaFiscal>> GetNFs();
        bool SaveNFStatus(long id);
        bool SaveOrderStatus(long orderId);
    }
}
