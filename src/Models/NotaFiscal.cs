/*
 * Invoice data for one order: number, series, access key, XML and link, plus a date string and an
 * order status code. Each property maps to an explicit lowercase or snake_case JSON key.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.Models
{
    public class NotaFiscal
    {
        [JsonProperty("pedido")]
        public long Pedido { get; set; }

        [JsonProperty("numero")]
        public string Numero { get; set; }

        [JsonProperty("serie")]
        public int Serie { get; set; }

        [JsonProperty("chave")]
        public string Chave { get; set; }

        [JsonProperty("nfe_xml")]
        public string NfeXml { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("status_pedido")]
        public int StatusPedido { get; set; }
    }
}
