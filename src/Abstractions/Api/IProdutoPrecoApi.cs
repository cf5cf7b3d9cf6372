/*
 * Refit client contract that posts product price updates, wrapped in the shared Request envelope,
 * to updatePrecosV2.
 */
using System.Threading.Tasks;
using AlneVio.Application;
using Refit;
using AlneVio.Application.DataTransferObjects.Produto;
using AlneVio.Application.DataTransferObjects.Produto.Preco;

namespace AlneVio.Application.Abstractions.Api
{
    public interface IProdutoPrecoApi : IApi
    {
        #region Preco Produto

        /// <summary>
        /// Returns the generic Response, so callers get no typed price data back.
        /// </summary>
        [Post("/updatePrecosV2/json")]
        Task<AlneVio.DataTransferObjects.Response> UpdateProdutoPrecos(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Produto.Preco.ProdutoPrecoRequest> request);
        #endregion
    }
}
