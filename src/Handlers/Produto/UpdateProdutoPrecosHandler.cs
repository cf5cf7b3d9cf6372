/*
 * Reads all product prices from the repository and sends them to ProdutoPrecoApi one at a time,
 * each wrapped in a single-item ProdutoPrecoRequest. Each request's JSON is appended to a local
 * text file once before sending, however many retries follow. Every product gets up to four
 * attempts, and a reply whose Error equals "0" ends them. LogDesempenho times the database read
 * and records each request and each successful reply.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Core;
using AlneVio.Application.Core.Api;
using AlneVio.Application.DataTransferObjects.Produto.Preco;
using AlneVio.Application.Models;
using AlneVio.Application.Services;
using AlneVio.DataTransferObjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace AlneVio.Application.Handlers.Produto
{
    public class UpdateProdutoPrecosHandler
    {
        private readonly IProdutoRepository _repository;
        Response response;
        bool respResponse;
        int respCount;
        public UpdateProdutoPrecosHandler(IProdutoRepository repository)
        {
            _repository = repository;
        }
        public async Task Handle()
        {
            try
            {
                LogDesempenho logDesempenho = new LogDesempenho();
                var produtoPrecoApi = new ProdutoPrecoApi();
                logDesempenho.LogEtapaIni("busca do produto_preço no banco de dados");
                var produtoPrecos = await _repository.GetProdutoPrecos();
                logDesempenho.LogEtapaFim("busca do produto_preço no banco de dados");
                // A failing API call is absorbed by the inner catch, so the loop moves on to the
                // next price. Errors while serializing or writing the JSON file escape to the
                // outer catch and stop the loop instead.
                foreach (ProdutoPreco produtoPreco in produtoPrecos)
                {
                    var produtoPrecoList = new List<ProdutoPrecoDTO>();
                    var produtoPrecoDto = new ProdutoPrecoDTO
                    {
                        ProdutoCodigoCor = produtoPreco.Id,
                        PrecoDe = produtoPreco.PrecoDe,
                        PrecoPor = produtoPreco.PrecoPor,
                        ManterDesconto = produtoPreco.ManterDesconto,
                        DescontoAVista = produtoPreco.DescontoAVista
                    };
                    produtoPrecoList.Add(produtoPrecoDto);
                    var produtoPrecoRequest = new ProdutoPrecoRequest { ProdutoPrecos = produtoPrecoList.ToArray() };
                    // These are reset for each product, so every product gets its own four
                    // attempts.
                    respResponse = false;
                    respCount = 0;
                    var preco_json = JsonConvert.SerializeObject(produtoPrecoRequest);
                    var path = @"C:/Temp/preco_json.txt";
                    if (!File.Exists(path))
                    {
                        File.Create(path).Close();
                    }
                    StreamWriter sw = File.AppendText(path);
                    sw.WriteLine(preco_json);
                    sw.Close();
                    while (respResponse == false && respCount <= 3)
                    {
                        respCount++;
                        try
                        {
                            // LogReq runs before every attempt but LogRes only on success, so
                            // extra LogReq entries without a matching LogRes mark retries.
                            logDesempenho.LogReq();
                            response = await produtoPrecoApi.UpdateProdutoPrecos(produtoPrecoRequest);
                            // Any other Error value, e.g. "1", leaves respResponse false so the
                            // loop retries. A null Error makes Equals throw, and the catch handles
                            // that the same way.
                            if (response.Error.Equals("0"))
                            {
                                logDesempenho.LogRes();
                                respResponse = true;
                            }
                            // Written only when the fourth and last attempt is refused. If that
                            // attempt throws, the catch logs the exception instead.
                            if (!respResponse && respCount == 4)
                            {
                                var logPath = @"C:/Temp/precos_nao_enviados_log.txt";
                                if (!File.Exists(logPath))
                                {
                                    File.Create(logPath).Close();
                                }
                                StreamWriter logWriter = File.AppendText(logPath);
                                logWriter.WriteLine(response.ToString());
                                logWriter.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            // If the call throws, the exception is logged and the loop tries
                            // again.
                            Log.AddLog(e);
                            respResponse = false;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Reached when reading the prices or handling the JSON fails. The exception is
                // logged and rethrown, and the remaining products are abandoned.
                Log.AddLog(e);
                throw;
            }
        }
    }
}
