/*
 * Posts image records through a Refit proxy built on the base HttpClient. SendImagem adds the
 * Token from app settings, waits on Global's quota if needed and counts one request before
 * sending.
 */
using AlneVio.Application.Abstractions.Api;
using AlneVio.Application.DataTransferObjects.Estoque;
using AlneVio.Application.DataTransferObjects.Imagem;
using AlneVio.DataTransferObjects;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlneVio.Application.Core.Api
{
    public class ImagemApi : Api
    {
        private IImagemApi Api;

        public ImagemApi() : base()
        {
            this.Api = Refit.RestService.For<IImagemApi>(this.HttpClient, Settings);
        }

        /// <summary>
        /// Método que persiste na base da Qualelor Commerce as Imagens da loja.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<Response> SendImagem(AlneVio.Application.DataTransferObjects.Imagem.ImagemRequest data)
        {
            var request = new Request<ImagemRequest>
            {
                Token = ConfigurationManager.AppSettings["Token"],
                Data = data
            };

            Global.isPossibleRequest();
            Global.addCount(1);

            // The count was already raised, so a call that fails or throws still uses up one slot
            // of the window's quota.
            return await Api.SendImagem(request);
        }
    }
}
