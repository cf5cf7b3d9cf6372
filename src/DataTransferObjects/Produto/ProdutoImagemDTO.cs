/*
 * Carries one product variant's image set for JSON: the same atualiza value and product, color and
 * size codes as ProdutoDTO, but with only the nested images.
 */
using Newtonsoft.Json;
using AlneVio.Application.DataTransferObjects.Imagem;


namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class ProdutoImagemDTO
    {
        [JsonProperty("atualiza")]
        public int Atualiza { get; set; }

        [JsonProperty("produto_codigo")]
        public string Codigo { get; set; }

        [JsonProperty("produto_codigo_cor")]
        public string CodigoCor { get; set; }

        [JsonProperty("produto_codigo_tam")]
        public string CodigoTam { get; set; }

        [JsonProperty("imagens")]
        public ImagensDTO Imagens { get; set; }
    }
}
