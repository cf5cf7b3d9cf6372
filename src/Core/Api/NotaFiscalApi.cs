/*
 * Saves invoice data for orders. SendNotaFiscal wraps a NotaFiscalRequest with the Token setting,
 * passes the same Global throttle as the other clients and calls the proxy's SaveNFe.
 */
using AlneVio.Application.Abstractions.Api;
using AlneVio.Application.DataTransferObjects.Produto;
using AlneVio.DataTransferObjects;
using System.Configuration;
using System.Threading.Tasks;

namespace AlneVio.Application.Core.Api
{
    public class NotaFiscalApi : Api
    {
        private INotaFiscalApi Api;

        public NotaFiscalApi()
            : base()
        {
            // Built once per instance, so each NotaFiscalApi holds its own HttpClient and proxy.
            this.Api = Refit.RestService.For<INotaFiscalApi>(this.HttpClient, Settings);
        }

        /// <summary>
        /// Método que persiste na base da Qualelor Commerce as NotasFiscais de Pedidos.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<Response> SendNotaFiscal(AlneVio.Application.DataTransferObjects.Produto.NotaFiscalRequest data)
        {
            var request = new Request<NotaFiscalRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            // The check comes before the count, so a caller that waits here is counted only after
            // its wait.
            Global.isPossibleRequest();
            Global.addCount(1);

            return await Api.SaveNFe(request);
        }
    }
}
