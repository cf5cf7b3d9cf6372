/*
 * Queries orders. GetPedido wraps a PedidoRequest with the configured Token, throttles through
 * Global, counts one request and returns the service's PedidoResponse rather than the plain
 * Response the other clients return.
 */
using AlneVio.Application.Abstractions.Api;
using AlneVio.Application.DataTransferObjects.Pedido;
using AlneVio.DataTransferObjects;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlneVio.Application.Core.Api
{
    public class PedidoApi : Api
    {

        private IPedidoApi Api;

        public PedidoApi() : base()
        {
            this.Api = Refit.RestService.For<IPedidoApi>(this.HttpClient, Settings);
        }

        /// <summary>
        /// Método que define os Pedidos que já foram enviados para a Qualelor Commerce.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<PedidoResponse> GetPedido(PedidoRequest data)
        {
            var request = new Request<PedidoRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            // Sleeps only once the count has reached MaxRequests.
            Global.isPossibleRequest();
            Global.addCount(1);

            // A missing Token setting leaves Token null, and the request is still built and sent.
            return await Api.GetPedido(request);
        }
    }

}
