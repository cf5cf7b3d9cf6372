/*
 * Refit client contract for reading orders: although it issues a POST to getPedidosV2, GetPedido
 * returns a typed PedidoResponse rather than the generic Response used by the send calls.
 */
using System.Threading.Tasks;
using AlneVio.Application;
using Refit;
using AlneVio.Application.DataTransferObjects.Pedido;

namespace AlneVio.Application.Abstractions.Api
{
    public interface IPedidoApi : IApi
    {
        #region Pedido

        [Post("/getPedidosV2/json")]
        Task<AlneVio.Application.DataTransferObjects.Pedido.PedidoResponse> GetPedido(AlneVio.DataTransferObjects.Request<AlneVio.Application.DataTransferObjects.Pedido.PedidoRequest> request);
        #endregion
    }
}
