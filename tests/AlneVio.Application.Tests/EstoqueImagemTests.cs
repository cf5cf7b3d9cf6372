using AlneVio.Application.Handlers;
using AlneVio.Application.Handlers.Estoque;
using AlneVio.Application.Handlers.Imagem;
using AlneVio.Application.Repositories;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace AlneVio.Application.Tests
{
    [Collection("Loja")]
    public class EstoqueImagemTests
    {
        private readonly LojaFixture _fixture;
        private readonly ProdutoRepository _produtoRepository = new ProdutoRepository(LojaFixture.ConnectionString);

        public EstoqueImagemTests(LojaFixture fixture)
        {
            _fixture = fixture;
            // xUnit builds a new instance for each test, so this reset gives every test an empty
            // schema and an empty C:/Temp.
            _fixture.Reset();
        }

        [Fact]
        public async Task Stock_is_accepted_or_logged_as_unknown_product_or_same_quantity()
        {
            LojaFixture.InsertProduto("300", "30001", 3000101);
            LojaFixture.InsertProduto("300", "30001", 3000102);
            await new SendProdutoHandler(_produtoRepository).Handle();
            LojaFixture.Execute("INSERT INTO estoque (Id, Estabelecimento, QuantidadeDeEstoqueSemReservas, Acao) VALUES (3000101, 1, 12, 3), (3999999, 1, 5, 3), (3000102, 1, 0, 3)");

            await new SendEstoqueHandler(new EstoqueRepository(LojaFixture.ConnectionString)).Handle();

            Assert.Equal(12, (int)_fixture.Loja.Produtos.Single(p => (string)p["produto_codigo_tam"] == "3000101")["qtd"]);
            Assert.Contains("3999999", File.ReadAllText("C:/Temp/estoque_produto_inexistentes_log.txt"));
            var mesmaQuantidade = File.ReadAllText("C:/Temp/estoque_produto_mesma_quantidade_log.txt");
            Assert.Contains("3000102", mesmaQuantidade);
            // 3000101 must stay out of the same-quantity log, which shows the check is made row by
            // row.
            Assert.DoesNotContain("3000101", mesmaQuantidade);
        }

        [Fact]
        public async Task A_refused_stock_row_is_retried_and_logged_and_an_error_page_stops_no_row()
        {
            LojaFixture.Execute("INSERT INTO estoque (Id, Estabelecimento, QuantidadeDeEstoqueSemReservas, Acao) VALUES (3100101, 1, 4, 3), (3100102, 1, 6, 3)");
            var handler = new SendEstoqueHandler(new EstoqueRepository(LojaFixture.ConnectionString));

            // A body that names 3100101 gets a 200 with a non-zero error. Every other request gets
            // a 502 with an HTML body that is not JSON.
            await _fixture.RunAgainst(body => body.Contains("3100101")
                ? (200, "{\"error\":\"9\",\"message\":\"Recusado\"}")
                : (502, "<html><body>Bad Gateway</body></html>"), handler.Handle);

            // The refused row goes to one log and the 502 to another, which shows the HTML answer
            // did not stop the job.
            Assert.Contains("3100101", File.ReadAllText("C:/Temp/estoque_nao_enviados_log.txt"));
            Assert.Contains("502", File.ReadAllText("C:/Temp/estoque_erro_desconhecido_log.txt"));
        }

        [Fact]
        public async Task A_variants_old_images_are_replaced_by_the_new_urls_and_failed_uploads_are_logged()
        {
            // Writes a real 20×20 PNG so the product carries an existing image file in ImagemA.
            var imagem = Path.GetFullPath("C:/Temp/antiga.png");
            using (var bitmap = new Bitmap(20, 20))
            {
                bitmap.Save(imagem, ImageFormat.Png);
            }
            LojaFixture.InsertProduto("400", "40001", 4000101, imagem);
            await new SendProdutoHandler(_produtoRepository).Handle();
            // 2.jpg is inserted before 1.jpg, yet the store must list 1.jpg first, so the order
            // comes from the query and not from insertion. The 499 row names a product the store
            // does not hold.
            LojaFixture.Execute("INSERT INTO imagem VALUES ('400', '40001', '4000101', 'http://imagens.local/2.jpg', 2, 0), ('400', '40001', '4000101', 'http://imagens.local/1.jpg', 1, 1), ('499', '49901', '4990101', 'http://imagens.local/9.jpg', 1, 1)");
            var handler = new SendImagemHandler(new ImagemRepository(LojaFixture.ConnectionString));

            await handler.Handle();

            // The exact two-item list shows that the image sent with the product is gone and only
            // the new URLs remain.
            var imagens = _fixture.Loja.Produtos.Single(p => (string)p["produto_codigo"] == "400")["imagens"]["imagem"];
            Assert.Equal(new[] { "http://imagens.local/1.jpg", "http://imagens.local/2.jpg" }, imagens.Select(i => (string)i["imagem"]));
            Assert.True(File.Exists("C:/Temp/imagens_nao_enviadas_log.txt"));

            // An empty JSON object as every answer must end in a NullReferenceException written to
            // the general log. If Handle threw instead, the await would fail the test.
            await _fixture.RunAgainst(body => (200, "{}"), handler.Handle);
            Assert.Contains("NullReferenceException", File.ReadAllText(LojaFixture.LogFile));
        }
    }
}
