/*
 * JSON shapes for characteristics. CaracteristicasDTO holds the renovar_caracteristicas flag and
 * an array of CaracteristicaDTO, each nesting an AtributosDTO, so its attributes serialize as
 * atributos.atributo.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Caracteristica
{
    public class CaracteristicaDTO
    {
        #region Propriedades
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("tipo")]
        public string Tipo { get; set; }

        /// <summary>
        /// Multiplo, Filtravel, ExibeDescricao and Obrigatorio are strings, so they serialize as
        /// JSON strings, not booleans or numbers.
        /// </summary>
        [JsonProperty("multiplo")]
        public string Multiplo { get; set; }

        [JsonProperty("filtravel")]
        public string Filtravel { get; set; }

        [JsonProperty("exibe_descricao")]
        public string ExibeDescricao { get; set; }

        [JsonProperty("obrigatorio")]
        public string Obrigatorio { get; set; }

        [JsonProperty("atributos")]
        public AlneVio.Application.DataTransferObjects.Atributo.AtributosDTO Atributos { get; set; }
        #endregion
    }

    public class CaracteristicasDTO
    {
        #region Propriedades
        /// <summary>
        /// An int, so it goes out as a JSON number and reads back as 0 when absent.
        /// </summary>
        [JsonProperty("renovar_caracteristicas")]
        public int RenovarCaracteristicas { get; set; }

        [JsonProperty("caracteristica")]
        public CaracteristicaDTO[] Caracteristica { get; set; }
        #endregion
    }
}
