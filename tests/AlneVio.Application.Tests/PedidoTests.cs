using AlneVio.Application.Handlers.Pedido;
using AlneVio.Application.Repositories;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace AlneVio.Application.Tests
{
    [Collection("Loja")]
    public class PedidoTests
    {
        private readonly LojaFixture _fixture;

        public PedidoTests(LojaFixture fixture)
        {
            _fixture = fixture;
            _fixture.Reset();
        }

        [Fact]
        public async Task The_stores_orders_land_in_all_six_tables_once()
        {
            var handler = new GetPedidoHandler(new PedidoRepository(LojaFixture.ConnectionString));

            await handler.Handle();
            // The second run over the same store orders must leave the counts unchanged. This
            // depends on the delete-then-insert in PedidoRepository.Save.
            await handler.Handle();

            // The counts follow the listed table order: two orders, three items in all, and one
            // row of each other part per order.
            Assert.Equal(new[] { 2, 3, 2, 2, 2, 2 }, new[] { "pedido", "item", "cliente", "dados_entrega", "dados_transacao", "dados_transporte" }.Select(t => LojaFixture.Scalar<int>("SELECT count(*) FROM " + t)));
            Assert.Equal(279.70m, LojaFixture.Scalar<decimal>("SELECT ValorTotal FROM pedido WHERE CodigoPedido = 1001"));
            Assert.Equal("2", LojaFixture.Scalar<string>("SELECT QuantidadeDeItens FROM pedido WHERE CodigoPedido = 1001"));
            Assert.Equal(2, LojaFixture.Scalar<int>("SELECT PrazoEntregaExtra FROM item WHERE CodigoPedido = 1001 AND Codigo = '2'"));
            Assert.Equal("João Lima", LojaFixture.Scalar<string>("SELECT Nome FROM cliente WHERE CodigoPedido = 1002"));
            Assert.Equal("Ap 5", LojaFixture.Scalar<string>("SELECT Complemento FROM dados_entrega WHERE CodigoPedido = 1001"));
            Assert.Equal("T987", LojaFixture.Scalar<string>("SELECT NumTransacao FROM dados_transacao WHERE CodigoPedido = 1001"));
            Assert.Equal("BR123456789", LojaFixture.Scalar<string>("SELECT CodigoRastreio FROM dados_transporte WHERE CodigoPedido = 1001"));
        }

        [Fact]
        public async Task An_accepted_invoice_is_marked_sent_and_a_refused_one_is_logged_and_kept()
        {
            var repository = new NotaFiscalRepository(LojaFixture.ConnectionString);
            // Order 1002 exists locally with status 1, so SaveOrderStatus has a row to move to the
            // invoice's status 5.
            LojaFixture.Execute("INSERT INTO pedido (CodigoPedido, CodigoStatusPedido) VALUES (1002, 1)");
            LojaFixture.Execute("INSERT INTO nota_fiscal (Pedido, Numero, Serie, Chave, StatusPedido) VALUES (1002, '501', 1, 'CHAVE-1002', 5), (8888, '502', 1, 'CHAVE-8888', 5)");

            await new SendNotaFiscalHandler(repository).Handle();

            // Only the refused invoice stays unsent, since GetNFs reads the rows whose Enviado is
            // false.
            Assert.Equal(new long[] { 8888 }, (await repository.GetNFs()).Select(n => n.Pedido));
            Assert.Equal(5, LojaFixture.Scalar<int>("SELECT CodigoStatusPedido FROM pedido WHERE CodigoPedido = 1002"));
            Assert.Equal("CHAVE-1002", (string)_fixture.Loja.Pedidos.Single(p => (int)p["codigo_pedido"] == 1002)["nfe"]["chave"]);
            Assert.Contains("CHAVE-8888", File.ReadAllText("C:/Temp/erro_nota_fiscal_log.txt"));
        }
    }
}
