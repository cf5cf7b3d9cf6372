/*
 * JSON shape of a customer record: an integer codigo plus contact, tax and address fields, all
 * strings, named with the snake_case keys of the wire format.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Cliente
{
    public class ClienteDTO
    {

        #region Propriedades

        /// <summary>
        /// The only non-string field; it reads back as 0 when the key is absent.
        /// </summary>
        [JsonProperty("codigo")]
        public int Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("telefone_residencial")]
        public string TelefoneResidencial { get; set; }

        [JsonProperty("telefone_celular")]
        public string TelefoneCelular { get; set; }

        [JsonProperty("telefone_comercial")]
        public string TelefoneComercial { get; set; }

        /// <summary>
        /// Strings keep document numbers and CEPs with leading zeros intact.
        /// </summary>
        [JsonProperty("cpf_cnpj")]
        public string CpfCnpj { get; set; }

        [JsonProperty("inscricao_estadual")]
        public string InscricaoEstadual { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// A string, so the serializer applies no date format and the text goes out as set.
        /// </summary>
        [JsonProperty("data_nasc")]
        public string DataNasc { get; set; }

        [JsonProperty("cep")]
        public string Cep { get; set; }

        [JsonProperty("endereco")]
        public string Endereco { get; set; }

        [JsonProperty("numero")]
        public string Numero { get; set; }

        [JsonProperty("complemento")]
        public string Complemento { get; set; }

        [JsonProperty("bairro")]
        public string Bairro { get; set; }

        [JsonProperty("cidade")]
        public string Cidade { get; set; }

        [JsonProperty("estado")]
        public string Estado { get; set; }

        #endregion Propriedades
    }
}
