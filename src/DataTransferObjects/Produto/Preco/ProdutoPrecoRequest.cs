/*
 * Wraps price entries as an array under the JSON key "produto".
 */
using Newtonsoft.Json;


namespace AlneVio.Application.DataTransferObjects.Produto.Preco
{
    public class ProdutoPrecoRequest
    {
        [JsonProperty("produto")]
        public ProdutoPrecoDTO[] ProdutoPrecos { get; set; }
    }
}
