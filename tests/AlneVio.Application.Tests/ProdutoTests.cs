/*
 * Runs the product handlers against the local database through ProdutoRepository, then checks what
 * they left behind: the products the shared fixture's store received, the JSON copy and log files
 * under C:/Temp, and columns in the produto table. Each test adds its own rows after the
 * constructor resets the fixture. RunAgainst swaps in a scripted store reply for a single handler
 * run, so the tests can cover refusals and failures.
 */
using AlneVio.Application.Handlers;
using AlneVio.Application.Handlers.Produto;
using AlneVio.Application.Repositories;
using AlneVio.Application.Services;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace AlneVio.Application.Tests
{
    /// <summary>
    /// xUnit shares one LojaFixture across the "Loja" collection and does not run those classes in
    /// parallel, so these tests never interleave with each other's resets.
    /// </summary>
    [Collection("Loja")]
    public class ProdutoTests
    {
        private readonly LojaFixture _fixture;
        private readonly ProdutoRepository _repository = new ProdutoRepository(LojaFixture.ConnectionString);

        public ProdutoTests(LojaFixture fixture)
        {
            _fixture = fixture;
            // xUnit builds a new instance for each test, so every test starts from a reset
            // fixture.
            _fixture.Reset();
        }

        /// <summary>
        /// Returns the last entry for a product code, so when a product is posted more than once
        /// the test reads the latest version.
        /// </summary>
        private JObject Variante(string codigo)
        {
            return _fixture.Loja.Produtos.Last(p => (string)p["produto_codigo"] == codigo);
        }

        [Fact]
        public async Task Products_reach_the_store_in_batches_with_image_category_and_a_json_copy()
        {
            var imagem = Path.GetFullPath("C:/Temp/produto.png");
            using (var bitmap = new Bitmap(40, 30))
            {
                bitmap.Save(imagem, ImageFormat.Png);
            }
            for (var i = 0; i < 25; i++)
            {
                // Inserts codes "100" to "124". Only code "100" gets the image. For example, i = 3
                // gives "103", "1003" and 10003.
                LojaFixture.InsertProduto((100 + i).ToString(), "100" + i, 10000 + i, i == 0 ? imagem : null);
            }
            LojaFixture.Execute("UPDATE produto SET CategoriaCodigo = 1, CategoriaDescricao = 'Roupas', SubCategoriaCodigo = 2, SubCategoriaDescricao = 'Camisetas', SubsubCategoriaCodigo = 3, SubsubCategoriaDescricao = 'Manga curta', NomeCaracteristicaACodigo = 7, NomeCaracteristicaADescricao = 'Material', CaracteristicaACodigo = 8, CaracteristicaADescricao = 'Algodão', Detalhamento = NULL WHERE Id = '100'");

            await new SendProdutoHandler(_repository).Handle();

            var copia = File.ReadAllLines("C:/Temp/produtos_json.txt");
            // Each line of the copy holds one batch. Twenty-five products are expected to arrive
            // as 10, 10 and 5.
            Assert.Equal(new[] { 10, 10, 5 }, copia.Select(l => JObject.Parse(l)["produto"].Count()));
            Assert.Equal(25, Enumerable.Range(100, 25).Count(i => _fixture.Loja.Produtos.Any(p => (string)p["produto_codigo"] == i.ToString())));

            var produto = Variante("100");
            // The expected value comes from the same converter the handler uses, so this checks
            // that the image was attached, not how it was encoded.
            Assert.Equal(ImageToBase64.ConvertImageToBase64(imagem), (string)produto["imagens"]["imagem"][0]["imagem_base64"]);
            var pai = produto["categorias"]["categoria"][0]["categoria_pai"];
            Assert.Equal("Roupas", (string)pai["nome"]);
            // Below the parent, the child and grandchild levels are read as single objects rather
            // than arrays.
            var neto = pai["categorias_filho"]["categoria_filho"]["categorias_neto"]["categoria_neto"];
            var caracteristica = neto["caracteristicas"]["caracteristica"][0];
            Assert.Equal("Material", (string)caracteristica["nome"]);
            Assert.Equal("Algodão", (string)caracteristica["atributos"]["atributo"][0]["nome"]);
        }

        [Fact]
        public async Task A_batch_the_store_refuses_or_fails_is_logged()
        {
            LojaFixture.InsertProduto("150", "15001", 1500101);
            var handler = new SendProdutoHandler(_repository);

            // The first run gets a 200 whose body carries error "1". The second gets a 503 with an
            // HTML body instead of JSON.
            await _fixture.RunAgainst(body => (200, "{\"error\":\"1\"}"), handler.Handle);
            await _fixture.RunAgainst(body => (503, "<html><body>Service Unavailable</body></html>"), handler.Handle);

            Assert.True(File.Exists("C:/Temp/produtos_nao_enviados_log.txt"));
            Assert.Contains("503", File.ReadAllText(LojaFixture.LogFile));
        }

        [Fact]
        public async Task Prices_reach_their_variant_and_an_unknown_colour_is_logged()
        {
            LojaFixture.InsertProduto("200", "20001", 2000101);
            LojaFixture.Execute("INSERT INTO produto_preco VALUES ('20001', 149.90, 129.90, 0, 5), ('29999', 10, 9, 0, 0)");
            await new SendProdutoHandler(_repository).Handle();

            await new UpdateProdutoPrecosHandler(_repository).Handle();

            Assert.Equal(129.90m, (decimal)Variante("200")["preco_por"]);
            Assert.True(File.Exists("C:/Temp/precos_nao_enviados_log.txt"));

            // Removes the first run's log so the final assertion only sees what the second run
            // writes.
            File.Delete("C:/Temp/precos_nao_enviados_log.txt");
            var respostas = 0;
            // The counter rises on each store call, so calls one and two get error "1" and every
            // later call gets "0". The assertion pins the total at four.
            await _fixture.RunAgainst(body => (200, ++respostas < 3 ? "{\"error\":\"1\"}" : "{\"error\":\"0\"}"), new UpdateProdutoPrecosHandler(_repository).Handle);
            Assert.Equal(4, respostas);
            Assert.False(File.Exists("C:/Temp/precos_nao_enviados_log.txt"), "a price accepted on the third attempt is not logged as unsent");
        }

        [Fact]
        public async Task The_products_the_store_holds_are_marked_locally()
        {
            LojaFixture.InsertProduto("500", "50001", 5000101);
            await new SendProdutoHandler(_repository).Handle();
            // Inserted after the send, so the store never holds 599 and it must stay unmarked.
            LojaFixture.InsertProduto("599", "59901", 5990101);

            await new GetProdutoHandler(_repository).Handle();

            Assert.Equal(1, LojaFixture.Scalar<int>("SELECT Atualiza FROM produto WHERE Id = '500'"));
            Assert.Equal(0, LojaFixture.Scalar<int>("SELECT Atualiza FROM produto WHERE Id = '599'"));

            await _fixture.RunAgainst(body => (503, "<html><body>Service Unavailable</body></html>"), new GetProdutoHandler(_repository).Handle);
            Assert.Contains("503", File.ReadAllText(LojaFixture.LogFile));
        }
    }
}
