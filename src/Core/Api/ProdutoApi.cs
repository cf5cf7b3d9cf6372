/*
 * Three clients for product calls, all sharing the Api base and the Global throttle. ProdutoApi
 * sends products and image deletions through IProdutoApi, ProdutoPrecoApi updates prices through
 * IProdutoPrecoApi, and ProdutoQtdApi reads quantities through IProdutoApi again. Each public
 * method follows one order: wrap the data with the Token setting, let Global sleep the thread if
 * the quota is spent, count one request, then await the proxy.
 */
using AlneVio.Application.Abstractions.Api;
using AlneVio.Application.DataTransferObjects.Estoque;
using AlneVio.Application.DataTransferObjects.Produto;
using AlneVio.DataTransferObjects;
using System;
using System.Configuration;
using System.Threading.Tasks;

namespace AlneVio.Application.Core.Api
{
    public class ProdutoApi : Api
    {
        private IProdutoApi Api;

        public ProdutoApi() : base()
        {
            this.Api = Refit.RestService.For<IProdutoApi>(this.HttpClient, Settings);
        }

        /// <summary>
        /// Método que persiste na base da Qualelor Commerce os Produtos da loja.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<Response> SendProdutos(AlneVio.Application.DataTransferObjects.Produto.ProdutoRequest data)
        {
            var request = new Request<ProdutoRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };


            // Each of the two methods counts one request per call, however large the payload it
            // carries.
            Global.isPossibleRequest();
            Global.addCount(1);

            return await Api.SendProdutos(request);
        }

        /// <summary>
        /// Same wrapping and throttling as SendProdutos, but sends a ProdutoImagemRequest to the
        /// proxy's SendProdutoDeleteImages.
        /// </summary>
        public async Task<Response> SendProdutosDeleteImages(AlneVio.Application.DataTransferObjects.Produto.ProdutoImagemRequest data)
        {
            var request = new Request<ProdutoImagemRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            Global.isPossibleRequest();
            Global.addCount(1);

            return await Api.SendProdutoDeleteImages(request);
        }
    }


    /// <summary>
    /// Price updates go through their own client class and proxy interface, IProdutoPrecoApi.
    /// </summary>
    public class ProdutoPrecoApi : Api
    {
        private IProdutoPrecoApi Api;

        public ProdutoPrecoApi() : base()
        {
            this.Api = Refit.RestService.For<IProdutoPrecoApi>(this.HttpClient, Settings);
        }

        /// <summary>
        /// Método que persiste na base da Qualelor Commerce os Preços dos produtos da loja.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<Response> UpdateProdutoPrecos(AlneVio.Application.DataTransferObjects.Produto.Preco.ProdutoPrecoRequest data)
        {
            // Spelled out in full because the price request lives in the Produto.Preco namespace,
            // which no using directive imports.
            var request = new Request<AlneVio.Application.DataTransferObjects.Produto.Preco.ProdutoPrecoRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            Global.isPossibleRequest();
            Global.addCount(1);

            return await Api.UpdateProdutoPrecos(request);
        }
    }

    public class ProdutoQtdApi : Api
    {
        /// <summary>
        /// Same proxy interface as ProdutoApi, but a separate instance with its own HttpClient.
        /// </summary>
        private IProdutoApi Api;

        public ProdutoQtdApi() : base()
        {
            this.Api = Refit.RestService.For<IProdutoApi>(this.HttpClient, Settings);
        }



        /// <summary>
        /// Método para receber as quantidades dos Produtos.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ProdutosGetQtdResponse> GetProdutos(ProdutosGetQtdRequest data)
        {
            var request = new Request<ProdutosGetQtdRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            Global.isPossibleRequest();
            Global.addCount(1);
            // Returns the proxy's ProdutosGetQtdResponse, not the Response type the sending
            // methods return.
            return await Api.GetProdutos(request);
        }
    }
}
