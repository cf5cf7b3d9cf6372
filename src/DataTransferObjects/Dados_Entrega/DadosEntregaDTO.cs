/*
 * JSON shape of delivery data: recipient name and RG, address with instructions, and the email and
 * three phone numbers, every field a string keyed in snake_case.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Dados_Entrega
{
    public class DadosEntregaDTO
    {

        #region Propriedades

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("rg")]
        public string Rg { get; set; }

        [JsonProperty("endereco")]
        public string Endereco { get; set; }

        [JsonProperty("numero")]
        public string Numero { get; set; }

        [JsonProperty("complemento")]
        public string Complemento { get; set; }

        [JsonProperty("instrucoes")]
        public string Instrucoes { get; set; }

        [JsonProperty("bairro")]
        public string Bairro { get; set; }

        /// <summary>
        /// Kept as a string, so a CEP that starts with zero keeps that digit, which an integer type
        /// would drop.
        /// </summary>
        [JsonProperty("cep")]
        public string Cep { get; set; }

        [JsonProperty("cidade")]
        public string Cidade { get; set; }

        [JsonProperty("estado")]
        public string Estado { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// These three phone fields mirror those in ClienteDTO and share their JSON keys.
        /// </summary>
        [JsonProperty("telefone_residencial")]
        public string TelefoneResidencial { get; set; }

        [JsonProperty("telefone_celular")]
        public string TelefoneCelular { get; set; }

        [JsonProperty("telefone_comercial")]
        public string TelefoneComercial { get; set; }

        #endregion Propriedades

    }
}
