/*
 * Wraps product image entries as an array under the JSON key "produto".
 */
using Newtonsoft.Json;


namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class ProdutoImagemRequest
    {
        [JsonProperty("produto")]
        public ProdutoImagemDTO[] Produtos { get; set; }
    }
}
