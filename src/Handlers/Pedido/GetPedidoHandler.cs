/*
 * Pulls orders from the store API and flattens each order DTO into six model lists: orders, items,
 * customers, delivery, transaction and transport rows. All six lists then go to the repository in
 * one SavePedidos call. Child rows are tied to their order only by the copied CodigoPedido.
 * Besides the injected repository, the handler keeps the last raw API reply in the response field.
 * LogDesempenho timing calls bracket the request and the save, and any exception is logged and
 * then rethrown to the caller.
 */
using AlneVio.Application.Core;
using AlneVio.Application.Core.Api;
using AlneVio.Application.DataTransferObjects.Pedido;
using AlneVio.Application.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneVio.Application.Handlers.Pedido
{
    public partial class GetPedidoHandler
    {
        /// <summary>
        /// Injected once through the constructor and touched only at the end of Handle, for the
        /// single save of all mapped rows.
        /// </summary>
        private readonly AlneVio.Application.Contracts.IPedidoRepository _repository;
        /// <summary>
        /// Holds the raw reply of the most recent Handle call and is overwritten on every run. It
        /// is set before any mapping, so it still holds the reply even when mapping or saving later
        /// throws.
        /// </summary>
        private object response;

        /// <summary>
        /// Only stores the repository; no request or database work happens until Handle is called.
        /// </summary>
        public GetPedidoHandler(AlneVio.Application.Contracts.IPedidoRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Fetches the store's orders and saves each with its items, customer, delivery,
        /// transaction and transport data; a part the store left out is skipped.
        /// </summary>
        public async Task Handle()
        {
            try
            {
                // A new LogDesempenho is built on every call. Its LogReq/LogRes pair wraps the API
                // request and its LogEtapaIni/LogEtapaFim pair wraps the database save.
                LogDesempenho logDesempenho = new LogDesempenho();
                var pedidoApi = new PedidoApi();
                // Limite is sent as 0 and is the only request setting filled in here.
                var pedidoRequest = new PedidoRequest
                {
                    Limite = 0
                };

                logDesempenho.LogReq();
                var pedidoResponse = await pedidoApi.GetPedido(pedidoRequest);
                // Stored right after the reply arrives and before any mapping, so the field
                // reflects this call even if a later step fails.
                response = pedidoResponse;
                // Reached only when GetPedido returns normally; a failed request jumps straight to
                // the catch block without logging a response.
                logDesempenho.LogRes();

                // These lists gather rows across every order before anything is written. If
                // mapping throws part way through, SavePedidos is never called, so a run never
                // writes only part of the mapped orders.
                var listPedido = new List<Models.Pedido>();
                var listItem = new List<Models.Item>();
                var listCliente = new List<Models.Cliente>();
                var listDadosEntrega = new List<Models.DadosEntrega>();
                var listTransacao = new List<Models.DadosTransacao>();
                var listDadosTransporte = new List<Models.DadosTransporte>();

                // A null Pedidos array is replaced by an empty one, so the loop is skipped.
                // SavePedidos still runs, but with six empty lists.
                foreach (var pedido in pedidoResponse.Pedidos ?? new PedidoDTO[0])
                {
                    // Every field is copied one-to-one except QtdItens. That value goes through
                    // Convert.ToString into QuantidadeDeItens, so a count of 3 is stored as "3".
                    listPedido.Add(new Models.Pedido()
                    {
                        CodigoPedido = pedido.CodigoPedido,
                        Data = pedido.Data,
                        DataUltimaAtualizacao = pedido.DataUltimaAtualizacao,
                        NumeroPedidoTroca = pedido.NumeroPedidoTroca,
                        CodigoFormaPagamento = pedido.CodigoFormaPagamento,
                        NomeFormaPagamento = pedido.NomeFormaPagamento,
                        LojaVenda = pedido.LojaVenda,
                        NomeLojaPagamento = pedido.NomeLojaPagamento,
                        CodigoStatusPedido = pedido.CodigoStatusPedido,
                        DescricaoLojaStatusPedido = pedido.DescricaoLojaStatusPedido,
                        DescricaoClienteStatusPedido = pedido.DescricaoClienteStatusPedido,
                        StatusTransacao = pedido.StatusTransacao,
                        Parcelas = pedido.Parcelas,
                        ValorAcrescimo = pedido.ValorAcrescimo,
                        ValorParcial = pedido.ValorParcial,
                        ValorTotal = pedido.ValorTotal,
                        ValorFrete = pedido.ValorFrete,
                        ValorPresente = pedido.ValorPresente,
                        ValorTaxaGateway = pedido.ValorTaxaGateway,
                        FormaPagamentoSistemaPagamento = pedido.FormaPagamentoSistemaPagamento,
                        DescontoBonus = pedido.DescontoBonus,
                        DescontoPontos = pedido.DescontoPontos,
                        DescontoVlrCompra = pedido.DescontoVlrCompra,
                        DescontoNumPedidos = pedido.DescontoNumPedidos,
                        DescontoCupom = pedido.DescontoCupom,
                        ClearSaleScore = pedido.ClearSaleScore,
                        CodigoCupomDesconto = pedido.CodigoCupomDesconto,
                        DescontoTotal = pedido.DescontoTotal,
                        ClienteIp = pedido.ClienteIp,
                        SeparadoPorUsuario = pedido.SeparadoPorUsuario,
                        DataSeparado = pedido.DataSeparado,
                        Navegador = pedido.Navegador,
                        NavegadorVersao = pedido.NavegadorVersao,
                        SistemaOperacional = pedido.SistemaOperacional,
                        Mobile = pedido.Mobile,
                        MeioAmbiente = pedido.MeioAmbiente,
                        PagamentoVencBoleto = pedido.PagamentoVencBoleto,
                        Importado = pedido.Importado,
                        CampanhaId = pedido.CampanhaId,
                        CampanhaIdent = pedido.CampanhaIdent,
                        PagamentoIdentificador = pedido.PagamentoIdentificador,
                        PagamentoEfetuado = pedido.PagamentoEfetuado,
                        QuantidadeDeItens = Convert.ToString(pedido.QtdItens),
                        PedidoTroca = pedido.PedidoTroca,
                        CodigoRevendedor = pedido.CodigoRevendedor
                    });

                    // Both the Itens wrapper and its Item list may be null; either case yields an
                    // empty list and no item rows. Each item row receives its parent's
                    // CodigoPedido, which is the only link back to the order.
                    foreach (var item in pedido.Itens?.Item ?? new List<DataTransferObjects.Item.ItemDTO>())
                    {
                        listItem.Add(new Models.Item()
                        {
                            Codigo = item.Codigo,
                            ProdutoCodigo = item.ProdutoCodigo,
                            ProdutoCodigoCor = item.ProdutoCodigoCor,
                            ProdutoCodigoTamanho = item.ProdutoCodigoTamanho,
                            IdMarketplaceItem = item.IdMarketplaceItem,
                            Qtd = item.Qtd,
                            Cor = item.Cor,
                            Tamanho = item.Tamanho,
                            NomeLoja = item.NomeLoja,
                            CodLoja = item.CodLoja,
                            Valor = item.Valor,
                            ValorPago = item.ValorPago,
                            PrazoEntregaExtra = item.PrazoEntregaExtra,
                            NfeNcm = item.NfeNcm,
                            NfeOrigem = item.NfeOrigem,
                            Peso = item.Peso,
                            Presente = item.Presente,
                            PreVenda = item.PreVenda,
                            Personalizacao = item.Personalizacao,
                            DataEnvioPreVenda = item.DataEnvioPreVenda,
                            Descricao = item.Descricao,
                            CodigoPedido = pedido.CodigoPedido
                        });
                    }

                    // Produces at most one customer row per order. An order without Cliente gets
                    // none, so listCliente can end up shorter than listPedido. For example, two
                    // orders with only one customer give one customer row.
                    if (pedido.Cliente != null)
                    {
                        listCliente.Add(new Models.Cliente()
                        {
                            Codigo = pedido.Cliente.Codigo,
                            Nome = pedido.Cliente.Nome,
                            TelefoneResidencial = pedido.Cliente.TelefoneResidencial,
                            TelefoneCelular = pedido.Cliente.TelefoneCelular,
                            TelefoneComercial = pedido.Cliente.TelefoneComercial,
                            CpfCnpj = pedido.Cliente.CpfCnpj,
                            InscricaoEstadual = pedido.Cliente.InscricaoEstadual,
                            Email = pedido.Cliente.Email,
                            DataNasc = pedido.Cliente.DataNasc,
                            Cep = pedido.Cliente.Cep,
                            Endereco = pedido.Cliente.Endereco,
                            Numero = pedido.Cliente.Numero,
                            Complemento = pedido.Cliente.Complemento,
                            Bairro = pedido.Cliente.Bairro,
                            Cidade = pedido.Cliente.Cidade,
                            Estado = pedido.Cliente.Estado,
                            CodigoPedido = pedido.CodigoPedido
                        });
                    }

                    // As with the customer, delivery data gives zero or one row per order, keyed
                    // by the order's CodigoPedido.
                    if (pedido.DadosEntrega != null)
                    {
                        listDadosEntrega.Add(new Models.DadosEntrega()
                        {
                            Nome = pedido.DadosEntrega.Nome,
                            Rg = pedido.DadosEntrega.Rg,
                            Endereco = pedido.DadosEntrega.Endereco,
                            Numero = pedido.DadosEntrega.Numero,
                            Complemento = pedido.DadosEntrega.Complemento,
                            Instrucoes = pedido.DadosEntrega.Instrucoes,
                            Bairro = pedido.DadosEntrega.Bairro,
                            Cep = pedido.DadosEntrega.Cep,
                            Cidade = pedido.DadosEntrega.Cidade,
                            Estado = pedido.DadosEntrega.Estado,
                            Email = pedido.DadosEntrega.Email,
                            TelefoneResidencial = pedido.DadosEntrega.TelefoneResidencial,
                            TelefoneCelular = pedido.DadosEntrega.TelefoneCelular,
                            TelefoneComercial = pedido.DadosEntrega.TelefoneComercial,
                            CodigoPedido = pedido.CodigoPedido
                        });
                    }

                    // Unlike customer and delivery, an order can yield several transaction rows.
                    // If an order has 2 transactions and another has a null wrapper, listTransacao
                    // gets 2 rows, both carrying the first order's CodigoPedido.
                    foreach (var transacao in pedido.DadosTransacao?.DadosTransacao ?? new DataTransferObjects.Dados_Transação.DadosTransacaoDTO[0])
                    {
                        listTransacao.Add(new Models.DadosTransacao()
                        {
                            Data = transacao.Data,
                            CodFormaPagamento = transacao.CodFormaPagamento,
                            FormaPagamento = transacao.FormaPagamento,
                            Parcelas = transacao.Parcelas,
                            Gateway = transacao.Gateway,
                            ValorTotal = transacao.ValorTotal,
                            VencimentoBoleto = transacao.VencimentoBoleto,
                            MensagemRetorno = transacao.MensagemRetorno,
                            CodigoRetorno = transacao.CodigoRetorno,
                            NumAutorizacao = transacao.NumAutorizacao,
                            NumTransacao = transacao.NumTransacao,
                            Ident = transacao.Ident,
                            Adquirente = transacao.Adquirente,
                            NumCompVenda = transacao.NumCompVenda,
                            DataPagamento = transacao.DataPagamento,
                            DataAprovacao = transacao.DataAprovacao,
                            IdentificadorConta = transacao.IdentificadorConta,
                            NomeConta = transacao.NomeConta,
                            CodigoPedido = pedido.CodigoPedido
                        });
                    }

                    // Transport data follows the same zero-or-one-per-order rule as customer and
                    // delivery, and is skipped when the store sent none.
                    if (pedido.DadosTransporte != null)
                    {
                        listDadosTransporte.Add(new Models.DadosTransporte()
                        {
                            Modalidade = pedido.DadosTransporte.Modalidade,
                            CodigoRastreio = pedido.DadosTransporte.CodigoRastreio,
                            ValorTransporte = pedido.DadosTransporte.ValorTransporte,
                            PrazoEntrega = pedido.DadosTransporte.PrazoEntrega,
                            CodigoTransportadora = pedido.DadosTransporte.CodigoTransportadora,
                            Tipo = pedido.DadosTransporte.Tipo,
                            DataPostagem = pedido.DadosTransporte.DataPostagem,
                            DataEntrega = pedido.DadosTransporte.DataEntrega,
                            CodigoPedido = pedido.CodigoPedido
                        });
                    }
                }

                // The same label string is passed to LogEtapaIni here and to LogEtapaFim after the
                // save, pairing the start and end of this step.
                logDesempenho.LogEtapaIni("gravação dos pedidos no banco de dados");
                // Runs once per Handle call, after every order has been mapped, with all six lists
                // at once.
                await _repository.SavePedidos(listPedido, listItem, listCliente, listDadosEntrega, listTransacao, listDadosTransporte);
                // Skipped when SavePedidos throws, because control moves to the catch block.
                logDesempenho.LogEtapaFim("gravação dos pedidos no banco de dados");
            }
            catch (Exception e)
            {
                // Catches failures from the request, the mapping and the save alike, and records
                // the exception before anything else happens.
                Log.AddLog(e);
                // The bare throw rethrows the same exception with its original stack trace, so the
                // caller still sees the failure after it has been logged.
                throw;
            }
        }
    }
}
