/*
 * One product image: code, variation, size code, URL, and integer position and option.
 */
namespace AlneVio.Application.Models
{
    public class Imagem
    {
        public string Codigo { get; set; }
        public string Variacao { get; set; }
        public string CodigoTamanho { get; set; }
        public string Url { get; set; }
        public int Posicao { get; set; }
        public int Opcao { get; set; }
    }
}
