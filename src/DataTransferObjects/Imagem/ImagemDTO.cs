/*
 * Carries one image entry for JSON through Newtonsoft, mapping each snake_case key to a property;
 * position and the three flag values travel as plain integers with no range checks.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Imagem
{
    public class ImagemDTO
    {
        [JsonProperty("imagem")]
        public string Imagem { get; set; }

        [JsonProperty("imagem_base64")]
        public string ImagemBase64 { get; set; }

        [JsonProperty("posicao")]
        public int Posicao { get; set; }

        [JsonProperty("generico")]
        public int Generico { get; set; }

        [JsonProperty("principal")]
        public int Principal { get; set; }

        [JsonProperty("imagem_variacao")]
        public int ImagemVariacao { get; set; }
    }
}
