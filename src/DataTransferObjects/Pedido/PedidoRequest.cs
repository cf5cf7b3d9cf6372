/*
 * Query body for listing orders: a start date, a page size and a page number.
 */
using Newtonsoft.Json;


namespace AlneVio.Application.DataTransferObjects.Pedido
{
    public class PedidoRequest
    {
        /// <summary>
        /// Required.AllowNull makes Newtonsoft throw on deserialization when a key is absent; a
        /// null value is accepted.
        /// </summary>
        [JsonProperty(PropertyName = "data_de", Required = Required.AllowNull)]
        public string DataDe { get; set; }

        [JsonProperty(PropertyName = "limite", Required = Required.AllowNull)]
        public int Limite { get; set; }

        [JsonProperty(PropertyName = "pagina", Required = Required.AllowNull)]
        public int Pagina { get; set; }
    }
}
