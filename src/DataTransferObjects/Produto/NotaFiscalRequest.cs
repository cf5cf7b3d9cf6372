/*
 * Wraps notas fiscais under the JSON key "nfe"; SendNotaFiscalHandler puts exactly one in each
 * request.
 */
using AlneVio.Application.Models;
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class NotaFiscalRequest
    {
        [JsonProperty("nfe")]
        public NotaFiscal[] Notas { get; set; }

    }

}
