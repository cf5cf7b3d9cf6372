/*
 * JSON shapes for a three-level category tree. CategoriasDTO carries a limpar_categorias flag and
 * an array of CategoriaDTO. Each entry holds one parent, the parent holds one child under
 * categorias_filho.categoria_filho, and the child holds one grandchild under
 * categorias_neto.categoria_neto. Every level inherits name, code and characteristics from
 * Categoria.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.DataTransferObjects.Categoria
{
    /// <summary>
    /// Common base of all three levels; its Caracteristicas reuses the characteristic shapes.
    /// </summary>
    public class Categoria
    {
        #region Propriedades
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("caracteristicas")]
        public AlneVio.Application.DataTransferObjects.Caracteristica.CaracteristicasDTO Caracteristicas { get; set; }
        #endregion Propriedades
    }

    public class CategoriaDTO
    {
        #region Propriedades

        [JsonProperty("categoria_pai")]
        public CategoriaPaiDTO CategoriaPai { get; set; }

        #endregion
    }

    public class CategoriaFilhoDTO : Categoria
    {
        #region Propriedades

        [JsonProperty("categorias_neto")]
        public CategoriasNetoDTO CategoriasNeto { get; set; }

        #endregion
    }

    /// <summary>
    /// Adds nothing to Categoria; it is the leaf level.
    /// </summary>
    public class CategoriaNetoDTO : Categoria
    {
        #region Propriedades

        #endregion
    }

    public class CategoriaPaiDTO : Categoria
    {
        #region Propriedades

        [JsonProperty("categorias_filho")]
        public CategoriasFilhoDTO CategoriasFilho { get; set; }

        #endregion
    }

    public class CategoriasDTO
    {
        #region Propriedades
        [JsonProperty("limpar_categorias")]
        public int LimparCategorias { get; set; }

        [JsonProperty("categoria")]
        public CategoriaDTO[] Categoria { get; set; }
        #endregion
    }

    /// <summary>
    /// Holds a single child, not an array, so each parent nests at most one child;
    /// CategoriasNetoDTO does the same for grandchildren.
    /// </summary>
    public class CategoriasFilhoDTO
    {

        #region Propriedades

        [JsonProperty("categoria_filho")]
        public CategoriaFilhoDTO CategoriaFilho { get; set; }

        #endregion
    }

    public class CategoriasNetoDTO
    {

        #region Propriedades

        [JsonProperty("categoria_neto")]
        public CategoriaNetoDTO CategoriaNeto { get; set; }

        #endregion
    }
}
