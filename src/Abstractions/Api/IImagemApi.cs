/*
 * Refit client contract: SendImagem posts an image payload, wrapped in the shared Request
 * envelope, to saveImagem and returns a generic Response.
 */
using System.Threading.Tasks;
using AlneVio.Application;
using Refit;


namespace AlneVio.Application.Abstractions.Api
{
    public interface IImagemApi : IApi
    {
        #region Imagem

        [Post("/saveImagem/json")]
        Task<AlneVio.DataTransferObjects.Response> SendImagem(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Imagem.ImagemRequest> request);
        #endregion
    }
}
