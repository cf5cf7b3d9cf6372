/*
 * Describes one product variant for JSON exchange, identified by product, color and size codes. It
 * holds text, weight, flags and tax fields, plus nested image and category sets. Newtonsoft maps
 * each snake_case key to its property, and Id is kept out of the JSON entirely. Values such as
 * Atualiza, Lancamento, Destaque and Status are plain ints.
 */
using Newtonsoft.Json;
using AlneVio.Application.DataTransferObjects.Categoria;
using AlneVio.Application.DataTransferObjects.Imagem;

namespace AlneVio.Application.DataTransferObjects.Produto
{
    public class ProdutoDTO
    {
        /// <summary>
        /// JsonIgnore keeps Id out of both serialization and deserialization, so it only holds a
        /// value set in code.
        /// </summary>
        [JsonIgnore]
        public string Id { get; set; }

        [JsonProperty("atualiza")]
        public int Atualiza { get; set; }

        [JsonProperty("produto_codigo")]
        public string Codigo { get; set; }

        [JsonProperty("produto_codigo_cor")]
        public string CodigoCor { get; set; }

        [JsonProperty("produto_codigo_tam")]
        public string CodigoTam { get; set; }

        [JsonProperty("titulo")]
        public string Titulo { get; set; }

        [JsonProperty("cor")]
        public string Cor { get; set; }

        [JsonProperty("tamanho")]
        public string Tamanho { get; set; }

        [JsonProperty("variacao")]
        public string Variacao { get; set; }

        [JsonProperty("referencia")]
        public string Referencia { get; set; }

        [JsonProperty("marca")]
        public string Marca { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("caracteristicas_tecnicas")]
        public string CaracteristicasTecnicas  { get; set; }

        /// <summary>
        /// Peso is a double here, while ItemDTO keeps its peso as a string, so a value moves
        /// between them only through a conversion.
        /// </summary>
        [JsonProperty("peso")]
        public double Peso { get; set; }

        [JsonProperty("medidas")]
        public string Medidas { get; set; }

        [JsonProperty("lancamento")]
        public int Lancamento { get; set; }

        [JsonProperty("destaque")]
        public int Destaque { get; set; }

        [JsonProperty("genero")]
        public string Genero { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("ean13")]
        public string Ean { get; set; }

        [JsonProperty("meta_title")]
        public string MetaTitle { get; set; }

        [JsonProperty("meta_keywords")]
        public string MetaKeywords { get; set; }

        [JsonProperty("nfe_ncm")]
        public string Ncm { get; set; }

        /// <summary>
        /// Non-nullable, unlike ItemDTO.NfeOrigem: a JSON null here makes Newtonsoft throw, and a
        /// missing key leaves 0.
        /// </summary>
        [JsonProperty("nfe_origem")]
        public int NcmOrigem { get; set; }

        [JsonProperty("data_cadastro")]
        public string DataCadastro { get; set; }

        [JsonProperty("imagens")]
        public ImagensDTO Imagens { get; set; }

        [JsonProperty("categorias")]
        public CategoriasDTO Categorias { get; set; }
    }
}
