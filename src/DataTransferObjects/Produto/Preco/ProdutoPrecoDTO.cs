/*
 * Carries one price entry keyed by ProdutoCodigoCor. PrecoDe, PrecoPor and DescontoAVista are
 * exact decimals, and ManterDesconto is a plain int.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Produto.Preco
{
    public class ProdutoPrecoDTO
    {
        [JsonProperty("produto_codigo_cor")]
        public string ProdutoCodigoCor { get; set; }

        [JsonProperty("preco_de")]
        public decimal PrecoDe { get; set; }

        [JsonProperty("preco_por")]
        public decimal PrecoPor { get; set; }

        [JsonProperty("manter_desconto")]
        public int ManterDesconto { get; set; }

        [JsonProperty("desconto_avista")]
        public decimal DescontoAVista { get; set; }
    }
}
