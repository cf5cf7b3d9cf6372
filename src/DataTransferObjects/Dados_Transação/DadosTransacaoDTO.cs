/*
 * JSON shapes for payment transactions. DadosTransacaoDTO describes one transaction: payment
 * method, installments, gateway, total, acquirer, return and authorization codes, and dates.
 * DadosTransacaoResponse reads a list of them from the transacao key.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Dados_Transação
{
    public class DadosTransacaoDTO
    {

        #region Propriedades

        /// <summary>
        /// Dates here, like vencimento_boleto, data_pagamento and data_aprovacao, are plain
        /// strings, so no date parsing or formatting happens.
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("cod_forma_pagamento")]
        public int CodFormaPagamento { get; set; }

        [JsonProperty("forma_pagamento")]
        public string FormaPagamento { get; set; }

        /// <summary>
        /// Int fields read back as 0 when the key is absent, so a missing count looks the same as
        /// zero.
        /// </summary>
        [JsonProperty("parcelas")]
        public int Parcelas { get; set; }

        [JsonProperty("gateway")]
        public string Gateway { get; set; }

        /// <summary>
        /// Decimal keeps the total exact; Newtonsoft writes it as a JSON number.
        /// </summary>
        [JsonProperty("valor_total")]
        public decimal ValorTotal { get; set; }

        [JsonProperty("vencimento_boleto")]
        public string VencimentoBoleto { get; set; }

        [JsonProperty("mensagem_retorno")]
        public string MensagemRetorno { get; set; }

        [JsonProperty("codigo_retorno")]
        public string CodigoRetorno { get; set; }

        [JsonProperty("num_autorizacao")]
        public string NumAutorizacao { get; set; }

        [JsonProperty("num_transacao")]
        public string NumTransacao { get; set; }

        [JsonProperty("ident")]
        public string Ident { get; set; }

        [JsonProperty("adquirente")]
        public string Adquirente { get; set; }

        [JsonProperty("num_comp_venda")]
        public string NumCompVenda { get; set; }

        [JsonProperty("data_pagamento")]
        public string DataPagamento { get; set; }

        [JsonProperty("data_aprovacao")]
        public string DataAprovacao { get; set; }

        [JsonProperty("identificador_conta")]
        public string IdentificadorConta { get; set; }

        [JsonProperty("nome_conta")]
        public string NomeConta { get; set; }

        #endregion Propriedades

    }

    public class DadosTransacaoResponse
    {

        #region Propriedades
        /// <summary>
        /// The C# name differs from the transacao key that fills it.
        /// </summary>
        [JsonProperty("transacao")]
        public DadosTransacaoDTO[] DadosTransacao { get; set; }
        #endregion Propriedades

    }

}
