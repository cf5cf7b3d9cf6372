using Newtonsoft.Json;

namespace AlneVio.DataTransferObjects
{
    /// <summary>
    /// Define a estrutura do request que deve ser enviada no body das chamadas à API
    /// </summary>
    /// <typeparam name="T">Tipo genérico que esta sendo enviado</typeparam>
    public class Request<T>
    {
        /// <summary>
        /// Objeto que deve ser encapsulado no request
        /// </summary>
        [JsonProperty("data")]
        public T Data { get; set; }
        /// <summary>
        /// Token gerado pela API
        /// </summary>
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
