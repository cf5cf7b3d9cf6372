/*
 * Newtonsoft shapes for product attributes: AtributoDTO pairs a name with a numeric code, and
 * AtributosDTO carries an array of them.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Atributo
{
    public class AtributoDTO
    {
        #region Propriedades
        [JsonProperty("nome")]
        public string Nome { get; set; }

        /// <summary>
        /// An int here, unlike the string codes in the characteristic and category shapes.
        /// </summary>
        [JsonProperty("codigo")]
        public int Codigo { get; set; }
        #endregion
    }

    /// <summary>
    /// Wrapper whose attributes are serialized under "atributo".
    /// </summary>
    public class AtributosDTO
    {
        #region Propriedades
        [JsonProperty("atributo")]
        public AtributoDTO[] Atributo { get; set; }
        #endregion
    }
}
