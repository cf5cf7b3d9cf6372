/*
 * JSON shape of shipping data: mode, tracking code, freight value, delivery time, carrier code,
 * type, and posting and delivery dates.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Dados_Transporte
{
    public class DadosTransporteDTO
    {

        #region Propriedades

        [JsonProperty("modalidade")]
        public string Modalidade { get; set; }

        [JsonProperty("codigo_rastreio")]
        public string CodigoRastreio { get; set; }

        /// <summary>
        /// A decimal value; the int fields below read back as 0 when absent.
        /// </summary>
        [JsonProperty("valor_transporte")]
        public decimal ValorTransporte { get; set; }

        [JsonProperty("prazo_entrega")]
        public int PrazoEntrega { get; set; }

        [JsonProperty("codigo_transportadora")]
        public int CodigoTransportadora { get; set; }

        [JsonProperty("tipo")]
        public string Tipo { get; set; }

        /// <summary>
        /// Dates are strings, passed through without parsing.
        /// </summary>
        [JsonProperty("data_postagem")]
        public string DataPostagem { get; set; }

        [JsonProperty("data_entrega")]
        public string DataEntrega { get; set; }

        #endregion Propriedades

    }
}
