/*
 * Holds a single product code under the JSON key "codigo".
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class ProdutosGetQtdDTO
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }
    }
}
