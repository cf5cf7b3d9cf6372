/*
 * Holds one ordered item as Newtonsoft reads or writes it, with snake_case JSON keys mapped to
 * properties. The product is identified by product, color and size codes plus display names, and
 * the store by name and code. Amounts are decimals, while several values that look numeric,
 * boolean or dated are kept as raw strings.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Item
{
    public class ItemDTO
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("produto_codigo")]
        public string ProdutoCodigo { get; set; }

        [JsonProperty("produto_codigo_cor")]
        public string ProdutoCodigoCor { get; set; }

        [JsonProperty("produto_codigo_tamanho")]
        public string ProdutoCodigoTamanho { get; set; }

        [JsonProperty("qtd")]
        public int Qtd { get; set; }

        [JsonProperty("cor")]
        public string Cor { get; set; }

        [JsonProperty("tamanho")]
        public string Tamanho { get; set; }

        [JsonProperty("nome_loja")]
        public string NomeLoja { get; set; }

        [JsonProperty("cod_loja")]
        public string CodLoja { get; set; }

        /// <summary>
        /// decimal keeps amounts as exact base-10 values, so cent values are not rounded the way a
        /// double would round them.
        /// </summary>
        [JsonProperty("valor")]
        public decimal Valor { get; set; }

        [JsonProperty("valor_pago")]
        public decimal ValorPago { get; set; }

        /// <summary>
        /// Nullable, so a JSON null reads as null; a null for a plain int such as Qtd makes
        /// Newtonsoft throw.
        /// </summary>
        [JsonProperty("prazo_entrega_extra")]
        public int? PrazoEntregaExtra { get; set; }

        [JsonProperty("nfe_ncm")]
        public string NfeNcm { get; set; }

        [JsonProperty("nfe_origem")]
        public int? NfeOrigem { get; set; }

        [JsonProperty("peso")]
        public string Peso { get; set; }

        [JsonProperty("presente")]
        public string Presente { get; set; }

        [JsonProperty("pre_venda")]
        public string PreVenda { get; set; }

        [JsonProperty("personalizacao")]
        public string Personalizacao { get; set; }

        [JsonProperty("data_envio_pre_venda")]
        public string DataEnvioPreVenda { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("id_marketplace_item")]
        public string IdMarketplaceItem { get; set; }
    }
}
