/*
 * Wraps the code entries as an array under the JSON key "produtos".
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class ProdutosGetQtdResponse
    {
        [JsonProperty("produtos")]
        public ProdutosGetQtdDTO[] Produtos { get; set; }
    }
}
