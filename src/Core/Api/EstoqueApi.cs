/*
 * Sends stock records to the remote service. SendEstoque wraps the data with the configured Token,
 * passes Global's rate-limit gate, counts the call, then awaits the Refit proxy's response.
 */
using AlneVio.Application.Abstractions.Api;
using AlneVio.Application.DataTransferObjects.Estoque;
using AlneVio.DataTransferObjects;
using System.Configuration;
using System.Threading.Tasks;

namespace AlneVio.Application.Core.Api
{
    public class EstoqueApi : Api
    {
        private IEstoqueApi Api;

        public EstoqueApi()
            : base()
        {
            this.Api = Refit.RestService.For<IEstoqueApi>(this.HttpClient, Settings);
        }

        /// <summary>
        /// Método que define Estoque para os Produtos da plataforma Qualelor Commerce.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<Response> SendEstoque(AlneVio.Application.DataTransferObjects.Estoque.EstoqueRequest data)
        {

            var request = new Request<EstoqueRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            // If the quota is spent, this may sleep the thread until the current window ends.
            // Global.start must have run first, because the wait reads its stopwatch.
            Global.isPossibleRequest();
            Global.addCount(1);

            return await Api.SendEstoque(request);
        }
    }
}
