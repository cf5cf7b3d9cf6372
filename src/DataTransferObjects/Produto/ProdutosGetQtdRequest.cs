/*
 * Holds a single int under the JSON key "limite".
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class ProdutosGetQtdRequest
    {
        [JsonProperty("limite")]
        public int Limite  { get; set; }
    }
}
