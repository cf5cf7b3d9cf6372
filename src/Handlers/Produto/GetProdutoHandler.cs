/*
 * Fetches the product list from ProdutoQtdApi, parses each product code as an integer and passes
 * the codes to the repository's UpdateProdutos. The whole fetch, parse and update sequence is
 * retried up to four times. Handle keeps its retry state in the fields respResponse and respCount,
 * which it resets at the start of each call. Repeated failure ends with a line appended to a local
 * text file rather than an exception.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Core;
using AlneVio.Application.Core.Api;
using AlneVio.Application.DataTransferObjects.Produto;
using AlneVio.Application.Services;
using AlneVio.DataTransferObjects;
using Newtonsoft.Json;
using Refit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace AlneVio.Application.Handlers.Produto
{
    public class GetProdutoHandler
    {
        private readonly IProdutoRepository _repository;
        ProdutosGetQtdResponse response;
        bool respResponse;
        int respCount;
        public GetProdutoHandler(IProdutoRepository repository)
        {
            _repository = repository;
        }
        public async Task Handle()
        {
            try
            {
                var produtoQtdApi = new ProdutoQtdApi();
                var limiteRequest = new ProdutosGetQtdRequest
                {
                    Limite = 0
                };
                var produtosList = new List<int>();
                respResponse = false;
                respCount = 0;
                // respCount is raised before each try, so attempts run with counts 1 to 4; after
                // the fourth fails, 4 <= 3 is false and the loop ends.
                while (respResponse == false && respCount <= 3)
                {
                    respCount++;
                    // A failed attempt may have added some codes before throwing, so clearing
                    // keeps a retry from sending them twice.
                    produtosList.Clear();
                    try
                    {
                        response = await produtoQtdApi.GetProdutos(limiteRequest);
                        // A reply with no products counts as success and never calls the
                        // repository.
                        if (response.Produtos.Length > 0)
                        {
                            foreach (var item in response.Produtos)
                            {
                                // A code that is not a valid integer throws here, which fails the
                                // whole attempt and causes a retry.
                                produtosList.Add(int.Parse(item.Codigo));
                            }
                            await _repository.UpdateProdutos(produtosList);
                            respResponse = true;
                        }
                        else
                        {
                            respResponse = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure from the API, parsing or the repository is logged here and
                        // retried, so it never reaches the outer catch.
                        Log.AddLog(e);
                        respResponse = false;

                        // The log line is written only when the fourth and last attempt fails.
                        if (respCount == 4)
                        {
                            var path = @"C:/Temp/produtos_qtd_log.txt";
                            if (!File.Exists(path))
                            {
                                File.Create(path).Close();
                            }
                            StreamWriter sw = File.AppendText(path);
                            sw.WriteLine("Não foi possível obter os produtos do ecommerce.");
                            sw.Close();
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Errors from outside the retry loop, such as constructing the API client, are
                // logged and rethrown.
                Log.AddLog(e);
                throw;
            }
        }
    }
}
