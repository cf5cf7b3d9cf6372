/*
 * Data-access contract that persists fetched orders in one call, taking the orders alongside
 * separate lists of items, customers, delivery, transaction and transport data.
 */
using AlneVio.Application.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneVio.Application.Contracts
{
    public interface IPedidoRepository
    {
        Task SavePedidos(List<Pedido> listPedido, List<Models.Item> listItem, List<Models.Cliente> listCliente, List<Models.DadosEntrega> listDadosEntrega, List<Models.DadosTransacao> listTransacao, List<Models.DadosTransporte> listDadosTransporte);
    }
}
