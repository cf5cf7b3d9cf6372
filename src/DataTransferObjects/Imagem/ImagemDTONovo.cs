using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Imagem
{
    /// <summary>
    /// Payload item for one image upload; Codigo and Variacao tie the image to a product and its
    /// variation.
    /// </summary>
    public class ImagemDTONovo
    {

        #region Propriedades
        /// <summary>
        /// Código do Produto
        /// </summary>
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        /// <summary>
        /// Código da Variação do Produto
        /// </summary>
        [JsonProperty("variacao")]
        public string Variacao { get; set; }

        /// <summary>
        /// Arquivo da Imagem
        /// </summary>
        [JsonProperty("imagem")]
        public string Imagem { get; set; }

        /// <summary>
        /// O produto referente a imagem será ligado a imagem principal(1) ou a imagem de mudança de foto(0).
        /// </summary>
        [JsonProperty("opcao")]
        public int Opcao { get; set; }

        /// <summary>
        /// Posição da Imagem
        /// </summary>
        [JsonProperty("posicao")]
        public int Posicao { get; set; }

        #endregion Propriedades

    }

    /// <summary>
    /// Wrapper serialized under "imagens"; SendImagem sends one of these per call.
    /// </summary>
    public class ImagemRequest
    {

        #region Propriedades
        [JsonProperty("imagens")]
        public ImagemDTONovo[] Imagens { get; set; }
        #endregion Propriedades

    }
}
