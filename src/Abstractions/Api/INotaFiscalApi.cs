/*
 * Refit client contract that posts an invoice payload in the shared Request envelope to saveNfe,
 * returning a generic Response.
 */
using AlneVio.Application;
using Refit;
using System.Threading.Tasks;
using AlneVio.Application.DataTransferObjects.Produto;

namespace AlneVio.Application.Abstractions.Api
{
    public interface INotaFiscalApi : IApi
    {
        [Post("/saveNfe/json")]
        Task<AlneVio.DataTransferObjects.Response> SaveNFe(AlneVio.DataTransferObjects.Request<NotaFiscalRequest> request);
    }
}
