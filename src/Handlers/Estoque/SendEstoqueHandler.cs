/*
 * Pushes stock rows from the repository to the stock API, one row per request. Handle loads every
 * row, wraps each in a one-element EstoqueRequest and sends it through a single EstoqueApi, with
 * at most three attempts per row. The last response, the retry flag and the attempt counter are
 * instance fields reset for each row, so two overlapping Handle calls on one handler would
 * overwrite each other's retry state. Outcomes go to separate append-only text logs under C:/Temp.
 * Anything thrown outside the per-attempt catch is logged and rethrown, ending the run.
 */
using AlneVio.Application.Contracts;
using System;
using System.IO;
using System.Threading.Tasks;
using AlneVio.DataTransferObjects;
using Newtonsoft.Json;

using AlneVio.Application.Core;
using AlneVio.Application.Models;
using AlneVio.Application.Services;
using AlneVio.Application.Core.Api;
using System.Collections.Generic;
using AlneVio.Application.DataTransferObjects.Estoque;
using Refit;

namespace AlneVio.Application.Handlers.Estoque
{
    public class SendEstoqueHandler
    {
        private readonly IEstoqueRepository _repository;
        /// <summary>
        /// The last API answer, kept across attempts so the third-attempt log can write it.
        /// </summary>
        private Response response;
        /// <summary>
        /// respResponse ends the retry loop once a row is settled; respCount counts its attempts
        /// from 1 to 3.
        /// </summary>
        private bool respResponse;
        private int respCount;

        public SendEstoqueHandler(IEstoqueRepository repository)
        {
            _repository = repository;
        }

        public async Task Handle()
        {
            try
            {
                LogDesempenho logDesempenho = new LogDesempenho();
                EstoqueApi estoqueApi = new EstoqueApi();

                logDesempenho.LogEtapaIni("busca do estoque no banco de dados");
                // Every row is loaded before any is sent; a failure here reaches the outer catch,
                // and nothing is sent.
                var listaEstoque = await _repository.GetEstoque();
                logDesempenho.LogEtapaFim("busca do estoque no banco de dados");

                foreach (var estoque in listaEstoque)
                {
                    // A fresh list for each row, so every API call carries exactly one stock
                    // entry.
                    var estoquesDTO = new List<EstoqueDTO>();

                    var estoqueDTO = new EstoqueDTO()
                    {
                        Id = estoque.Id,
                        Quantidade = estoque.QuantidadeDeEstoqueSemReservas,
                        CodigoLoja = estoque.Estabelecimento,
                        Tamanho = estoque.Tamanho,
                        TamanhoDescricao = estoque.TamanhoDescricao,
                        Acao = estoque.Acao,
                        PrazoExtra = estoque.PrazoExtra
                    };

                    estoquesDTO.Add(estoqueDTO);

                    var estoqueRequest = new EstoqueRequest()
                    {
                        Estoque = estoquesDTO.ToArray()
                    };

                    // Reset for every row; without it, the row after a success would skip the
                    // loop, because respResponse would still be true.
                    respResponse = false;
                    respCount = 0;

                    // At most three attempts per row; a row still refused after the third is
                    // written to the unsent-row log.
                    while (!respResponse && respCount < 3)
                    {
                        // Counted before the call, so attempts that throw also use up one of the
                        // three.
                        respCount++;
                        try
                        {
                            logDesempenho.LogReq();
                            response = await estoqueApi.SendEstoque(estoqueRequest);

                            // The three checks are separate ifs; "0", "41" and "42" each set
                            // respResponse, so the third-attempt check below fires only for other
                            // codes.
                            if (response.Error.Equals("0")) // Entrada na api
                            {
                                logDesempenho.LogRes();
                                respResponse = true;
                            }

                            if (response.Error.Equals("41")) // 41 - Produto não cadastrado
                            {
                                var request = JsonConvert.SerializeObject(estoqueRequest);                             

                                var path = @"C:/Temp/estoque_produto_inexistentes_log.txt";

                                if (!File.Exists(path))
                                {
                                    // Close releases the handle Create opens, so that AppendText
                                    // below can open the same file.
                                    File.Create(path).Close();
                                }

                                using StreamWriter textFile = File.AppendText(path);
                                textFile.WriteLine(response.ToString());
                                textFile.WriteLine(request);
                                textFile.Close();

                                // A "41" answer is final, and the row is not retried.
                                respResponse = true;
                            }

                            if (response.Error.Equals("42")) // 42 - Mesma Quantidade
                            {
                                var request = JsonConvert.SerializeObject(estoqueRequest);

                                var path = @"C:/Temp/estoque_produto_mesma_quantidade_log.txt";

                                if (!File.Exists(path))
                                {
                                    File.Create(path).Close();
                                }

                                using StreamWriter textFile = File.AppendText(path);
                                textFile.WriteLine(response.ToString());
                                textFile.WriteLine(request);
                                textFile.Close();

                                respResponse = true;
                            }

                            // Example: answers "5", "5", "5" raise respCount to 1, 2 and 3 with
                            // respResponse false; on the third, the response and request go to the
                            // unsent log and the while condition ends the loop.
                            if (!respResponse && respCount == 3)
                            {
                                var request = JsonConvert.SerializeObject(estoqueRequest);                              

                                var path = @"C:/Temp/estoque_nao_enviados_log.txt";

                                if (!File.Exists(path))
                                {
                                    File.Create(path).Close();
                                }

                                using StreamWriter sw = File.AppendText(path);
                                sw.WriteLine(response.ToString());
                                sw.WriteLine(request);
                                sw.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Refit throws ApiException on a non-success HTTP status, and its body
                            // may still carry a Response; "42" can arrive this way as well as in a
                            // normal response. A body that is not JSON, such as an error page,
                            // gives no Response.
                            Response result = null;
                            try
                            {
                                // Only an ApiException with content is parsed; any other
                                // exception, or an ApiException without content, leaves result
                                // null.
                                result = ex is ApiException apiException && apiException.Content != null
                                    ? JsonConvert.DeserializeObject<Response>(apiException.Content)
                                    : null;
                            }
                            catch (JsonException)
                            {
                            }

                            if (result?.Error == "42")
                            {
                                respResponse = true;
                                // continue returns to the while condition, which now fails, so the
                                // row ends without the same-quantity log line that the normal "42"
                                // path writes.
                                continue;
                            }

                            // Any other exception is logged here, and respResponse stays false, so
                            // the row is tried again until respCount reaches 3; a row that fails
                            // only by exceptions never reaches the unsent log.
                            var path = @"C:/Temp/estoque_erro_desconhecido_log.txt";

                            if (!File.Exists(path))
                            {
                                File.Create(path).Close();
                            }

                            using StreamWriter sw = File.AppendText(path);
                            sw.WriteLine("Erro indefinido.");
                            sw.WriteLine(ex.ToString());
                            sw.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows after logging so the caller sees the failure; rows sent before it stay
                // sent, and later rows are skipped.
                Log.AddLog(ex);
                throw;
            }
        }
    }
}
