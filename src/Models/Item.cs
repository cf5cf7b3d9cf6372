/*
 * One order line, tied to an order by CodigoPedido, with product, color and size codes, quantity,
 * list and paid values, and tax data (NCM, origin). Nullable PrazoEntregaExtra and NfeOrigem may
 * be absent. Peso, Presente, PreVenda and DataEnvioPreVenda are strings, and no parsing happens
 * here.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.Models
{
    public class Item
    {
        public string Codigo { get; set; }
        public string ProdutoCodigo { get; set; }
        public string ProdutoCodigoCor { get; set; }
        public string ProdutoCodigoTamanho { get; set; }
        public string IdMarketplaceItem { get; set; }
        public int Qtd { get; set; }
        public string Cor { get; set; }
        public string Tamanho { get; set; }
        public string NomeLoja { get; set; }
        public string CodLoja { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Kept separate from Valor; nothing here derives one from the other.
        /// </summary>
        public decimal ValorPago { get; set; }
        public int? PrazoEntregaExtra { get; set; }
        public string NfeNcm { get; set; }
        public int? NfeOrigem { get; set; }
        public string Peso { get; set; }
        public string Presente { get; set; }
        public string PreVenda { get; set; }
        public string Personalizacao { get; set; }
        public string DataEnvioPreVenda { get; set; }
        public string Descricao { get; set; }
        public int CodigoPedido { get; set; }
    }
}
