/*
 * Maps one order as Newtonsoft reads or writes it, from snake_case keys to properties. Header
 * fields cover dates, payment, status, amounts, discounts and browser data, and nested objects
 * carry the items, customer, delivery, transaction and transport sections. Dates stay strings, and
 * no field is computed or validated here, so totals and counts are exactly what the JSON holds.
 */
using Newtonsoft.Json;
using AlneVio.Application.DataTransferObjects.Item;
using AlneVio.Application.DataTransferObjects.Cliente;
using AlneVio.Application.DataTransferObjects.Dados_Entrega;
using AlneVio.Application.DataTransferObjects.Dados_Transação;
using AlneVio.Application.DataTransferObjects.Dados_Transporte;

namespace AlneVio.Application.DataTransferObjects.Pedido
{
    public class PedidoDTO
    {
        [JsonProperty("codigo_pedido")]
        public int CodigoPedido { get; set; }

        /// <summary>
        /// Dates arrive as strings; no format is parsed or enforced, so an invalid date passes
        /// through unchanged.
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("data_ultima_atualizacao")]
        public string DataUltimaAtualizacao { get; set; }

        [JsonProperty("codigo_forma_pagamento")]
        public string CodigoFormaPagamento { get; set; }

        [JsonProperty("nome_forma_pagamento")]
        public string NomeFormaPagamento { get; set; }

        [JsonProperty("loja_venda")]
        public string LojaVenda { get; set; }

        [JsonProperty("nome_loja_pagamento")]
        public string NomeLojaPagamento { get; set; }

        /// <summary>
        /// A numeric status code, with the store and customer wording kept alongside it as separate
        /// strings.
        /// </summary>
        [JsonProperty("codigo_status_pedido")]
        public int CodigoStatusPedido { get; set; }

        [JsonProperty("descricao_loja_status_pedido")]
        public string DescricaoLojaStatusPedido { get; set; }

        [JsonProperty("descricao_cliente_status_pedido")]
        public string DescricaoClienteStatusPedido { get; set; }

        [JsonProperty("status_transacao")]
        public string StatusTransacao { get; set; }

        [JsonProperty("pagamento_efetuado ")]
        public string PagamentoEfetuado { get; set; }

        [JsonProperty("parcelas")]
        public int Parcelas { get; set; }

        /// <summary>
        /// Amounts are decimal for exact base-10 values; a value Newtonsoft cannot convert to a
        /// number makes deserialization of the whole order throw.
        /// </summary>
        [JsonProperty("valor_acrescimo")]
        public decimal ValorAcrescimo { get; set; }

        [JsonProperty("valor_parcial")]
        public decimal ValorParcial { get; set; }

        [JsonProperty("valor_total")]
        public decimal ValorTotal { get; set; }

        [JsonProperty("valor_frete")]
        public decimal ValorFrete { get; set; }

        [JsonProperty("valor_presente")]
        public decimal ValorPresente { get; set; }

        /// <summary>
        /// Unlike the other amounts, this one is a string, so whatever the JSON holds is kept
        /// without numeric conversion.
        /// </summary>
        [JsonProperty("valor_taxa_gateway")]
        public string ValorTaxaGateway { get; set; }

        [JsonProperty("forma_pagamento_sistema_pagamento")]
        public string FormaPagamentoSistemaPagamento { get; set; }

        [JsonProperty("desconto_bonus")]
        public decimal DescontoBonus { get; set; }

        [JsonProperty("desconto_pontos")]
        public decimal DescontoPontos { get; set; }

        [JsonProperty("desconto_vlr_compra")]
        public decimal DescontoVlrCompra { get; set; }

        [JsonProperty("desconto_num_pedidos")]
        public decimal DescontoNumPedidos { get; set; }

        [JsonProperty("desconto_cupom")]
        public decimal DescontoCupom { get; set; }

        [JsonProperty("clearsale_score")]
        public string ClearSaleScore { get; set; }

        [JsonProperty("codigo_cupom_desconto")]
        public string CodigoCupomDesconto { get; set; }

        /// <summary>
        /// Taken as given: it is not summed from the five discount fields above, so nothing keeps
        /// them consistent.
        /// </summary>
        [JsonProperty("desconto_total")]
        public decimal DescontoTotal { get; set; }

        [JsonProperty("cliente_ip")]
        public string ClienteIp { get; set; }

        /// <summary>
        /// Read from its own key; nothing ties it to the number of entries in Itens.Item.
        /// </summary>
        [JsonProperty("qtd_itens")]
        public int QtdItens { get; set; }

        [JsonProperty("separado_por_usuario")]
        public string SeparadoPorUsuario { get; set; }

        [JsonProperty("data_separado")]
        public string DataSeparado { get; set; }

        [JsonProperty("navegador")]
        public string Navegador { get; set; }

        [JsonProperty("navegador_versao")]
        public string NavegadorVersao { get; set; }

        [JsonProperty("sistema_operacional")]
        public string SistemaOperacional { get; set; }

        /// <summary>
        /// Mobile, MeioAmbiente and Importado are plain ints; a JSON null for any of them makes
        /// Newtonsoft throw, unlike a nullable int.
        /// </summary>
        [JsonProperty("mobile")]
        public int Mobile { get; set; }

        [JsonProperty("meio_ambiente")]
        public int MeioAmbiente { get; set; }

        [JsonProperty("pagamento_venc_boleto")]
        public string PagamentoVencBoleto { get; set; }

        [JsonProperty("importado")]
        public int Importado { get; set; }

        [JsonProperty("campanha_id")]
        public int CampanhaId { get; set; }

        [JsonProperty("campanha_ident")]
        public string CampanhaIdent { get; set; }

        [JsonProperty("pagamento_identificador")]
        public string PagamentoIdentificador { get; set; }

        [JsonProperty("codigo_revendedor")]
        public string CodigoRevendedor { get; set; }

        [JsonProperty("pedido_troca")]
        public string PedidoTroca { get; set; }

        [JsonProperty("numero_pedido_troca")]
        public string NumeroPedidoTroca { get; set; }

        /// <summary>
        /// Items come wrapped in an object holding an "item" array, not as a bare array, matching
        /// ItemResponse.
        /// </summary>
        [JsonProperty("itens")]
        public ItemResponse Itens { get; set; }

        [JsonProperty("cliente")]
        public ClienteDTO Cliente { get; set; }

        [JsonProperty("dados_entrega")]
        public DadosEntregaDTO DadosEntrega { get; set; }

        /// <summary>
        /// Each nested section deserializes through its own type; a missing key leaves the property
        /// null.
        /// </summary>
        [JsonProperty("dados_transacao")]
        public DadosTransacaoResponse DadosTransacao { get; set; }

        [JsonProperty("dados_transporte")]
        public DadosTransporteDTO DadosTransporte { get; set; }
    }
}
