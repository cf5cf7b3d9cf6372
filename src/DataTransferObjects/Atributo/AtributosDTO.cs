using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Atributo
{
    public class AtributoDTO
    {
        #region Propriedades
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("codigo")]
        public int Codigo { get; set; }
        #endregion
    }

    /// <summary>
    /// Wrapper serialized under "atributo"; the property name is lower-case but the JSON name comes
    /// from the attribute.
    /// </summary>
    public class AtributosDTO
    {
        #region Propriedades
        [JsonProperty("atributo")]
        public AtributoDTO[] atributoDTO { get; set; }
        #endregion
    }
}
