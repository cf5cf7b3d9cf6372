/*
 * Price data for one product by Id: list and sale prices, a keep-discount int and a cash discount.
 */
namespace AlneVio.Application.Models
{
    public class ProdutoPreco
    {
        public string Id { get; set; }
        public decimal PrecoDe { get; set; }
        public decimal PrecoPor { get; set; }
        public int ManterDesconto { get; set; }
        public decimal DescontoAVista { get; set; }
    }
}
