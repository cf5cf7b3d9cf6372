/*
 * Refit client contract for products: two calls write to saveProdutos and one reads back through
 * getProdutos, each wrapping its payload in the shared Request envelope.
 */
using System.Threading.Tasks;
using AlneVio.Application;
using Refit;
using AlneVio.Application.DataTransferObjects.Produto;
using AlneVio.Application.DataTransferObjects.Produto.Preco;

namespace AlneVio.Application.Abstractions.Api
{
    public interface IProdutoApi : IApi
    {
        #region Produto

        [Post("/saveProdutos/json")]
        Task<AlneVio.DataTransferObjects.Response> SendProdutos(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Produto.ProdutoRequest> request);

        /// <summary>
        /// Same endpoint as SendProdutos; only the payload type differs, so the request carries a
        /// ProdutoImagemRequest instead of a ProdutoRequest.
        /// </summary>
        [Post("/saveProdutos/json")]
        Task<AlneVio.DataTransferObjects.Response> SendProdutoDeleteImages(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Produto.ProdutoImagemRequest> request);

        [Post("/getProdutos/json")]
        Task<AlneVio.Application.DataTransferObjects.Produto.ProdutosGetQtdResponse> GetProdutos(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Produto.ProdutosGetQtdRequest> request);
        #endregion
    }
}
