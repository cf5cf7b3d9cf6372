/*
 * Reads the ERP connection string from the configuration and runs the seven jobs strictly one
 * after another, each awaited before the next starts. An exception in any job ends the run before
 * the later jobs and the closing log line.
 */
using AlneVio.Application.Core;
using AlneVio.Application.Handlers;
using AlneVio.Application.Handlers.Estoque;
using AlneVio.Application.Handlers.Imagem;
using AlneVio.Application.Handlers.Pedido;
using AlneVio.Application.Handlers.Produto;
using AlneVio.Application.Repositories;
using AlneVio.Application.Services;
using System.Configuration;
using System.Threading.Tasks;

namespace AlneVio.Application
{
    /// <summary>
    /// One run of the integration: every job once, between the start and end lines of the
    /// performance log.
    /// </summary>
    public class Program
    {
        public static async Task Main()
        {
            var connectionString = ConfigurationManager.ConnectionStrings["ERP"].ConnectionString;
            // One ProdutoRepository serves the three product jobs. It holds only the connection
            // string, so sharing it carries no state from one job to the next.
            var produtoRepository = new ProdutoRepository(connectionString);
            LogDesempenho logDesempenho = new LogDesempenho();

            Global.start();
            logDesempenho.LogIntegracaoIni();

            // Products are sent before the price, stock and image jobs, which the tests show are
            // only accepted for variants the store already holds.
            await new SendProdutoHandler(produtoRepository).Handle();
            await new UpdateProdutoPrecosHandler(produtoRepository).Handle();
            await new SendEstoqueHandler(new EstoqueRepository(connectionString)).Handle();
            await new SendImagemHandler(new ImagemRepository(connectionString)).Handle();
            await new GetProdutoHandler(produtoRepository).Handle();
            await new GetPedidoHandler(new PedidoRepository(connectionString)).Handle();
            await new SendNotaFiscalHandler(new NotaFiscalRepository(connectionString)).Handle();

            logDesempenho.LogIntegracaoFim();
        }
    }
}
