/*
 * Pairs a limpar_imagens flag with an ImagemDTO array sent under the imagem key.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Imagem
{
    public class ImagensDTO
    {
        #region Propriedades
        [JsonProperty("limpar_imagens")]
        public int LimparImagens { get; set; }

        [JsonProperty("imagem")]
        public ImagemDTO[] Imagens { get; set; }
        #endregion Propriedades
    }
}
