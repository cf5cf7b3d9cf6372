using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Estoque
{
    /// <summary>
    /// Estoque from Sistema X [Produto]
    /// </summary>
    public class EstoqueDTO
    {
        #region Propriedades

        /// <summary>
        /// Estoque ID
        /// </summary>
        [JsonProperty("produto_codigo_tamanho")]
        public long Id { get; set; }

        /// <summary>
        /// Quantidade
        /// </summary>
        [JsonProperty("qtd")]
        public int Quantidade { get; set; }

        /// <summary>
        /// Código Loja
        /// </summary>
        [JsonProperty("cod_loja")]
        public int CodigoLoja { get; set; }

        /// <summary>
        /// Tabela de Tamanho ex: 40/42/44
        /// </summary>
        [JsonProperty("tamanho")]
        public string Tamanho { get; set; }

        /// <summary>
        /// Tabela de Tamanho ex: PP/M
        /// </summary>
        [JsonProperty("tamanho_descricao")]
        public string TamanhoDescricao { get; set; }

        /// <summary>
        /// Define que o registro enviado, acrescentará, retirará ou irá definir a quantidade em estoque na plataforma Qualelor Commerce.
        /// 1 – Incrementa;
        /// 2 – Decrementa;
        /// 3 – Define valor.
        /// </summary>
        [JsonProperty("acao")]
        public int Acao { get; set; }

        /// <summary>
        /// Dias adicionais para entrega do produto. Este campo somará ao prazo de entrega do Ecommerce. Ex.: Envio tradicional de 5 dias úteis com 2 dias úteis adicionais = Entrega em 7 dias úteis
        /// </summary>
        [JsonProperty("prazo_extra")]
        public int PrazoExtra { get; set; }

        #endregion Propriedades

    }

    /// <summary>
    /// Estoque request from Sistema X [Produto]
    /// </summary>
    public class EstoqueRequest
    {

        /// <summary>
        /// Estoque
        /// </summary>
        [JsonProperty("estoque")]
        public EstoqueDTO[] Estoque { get; set; }

    }
}
