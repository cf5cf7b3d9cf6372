/*
 * Refit client contract: SendEstoque posts a stock payload, wrapped in the shared Request
 * envelope, to saveEstoqueV2 and returns a generic Response.
 */
using System.Threading.Tasks;
using AlneVio.Application;
using Refit;


namespace AlneVio.Application.Abstractions.Api
{
    public interface IEstoqueApi : IApi
    {
        #region Estoque

        [Post("/saveEstoqueV2/json")]
        Task<AlneVio.DataTransferObjects.Response> SendEstoque(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Estoque.EstoqueRequest> request);
        #endregion
    }
}
