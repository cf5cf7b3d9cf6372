/*
 * Holds an array of orders under the JSON key "pedidos".
 */
using Newtonsoft.Json;


namespace AlneVio.Application.DataTransferObjects.Pedido
{
    public class PedidoResponse
    {
        [JsonProperty("pedidos")]
        public PedidoDTO[] Pedidos { get; set; }
    }
}
