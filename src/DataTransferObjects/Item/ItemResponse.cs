/*
 * Wraps an order's items under the JSON key "item"; PedidoDTO.Itens holds one of these.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AlneVio.Application.DataTransferObjects.Item
{
    public class ItemResponse
    {
        [JsonProperty("item")]
        public List<ItemDTO> Item { get; set; }
    }
}
