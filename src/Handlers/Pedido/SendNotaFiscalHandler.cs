/*
 * Sends notas fiscais read from the repository to the API, one per request and with a single
 * attempt each. On a "0" answer it calls SaveNFStatus and SaveOrderStatus with the invoice's
 * Pedido. Any other answer writes the response and the request to an error log, and an exception
 * is logged without a retry. Exceptions outside that per-attempt catch are logged and rethrown.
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
using AlneVio.Application.DataTransferObjects.Produto;

namespace AlneVio.Application.Handlers.Pedido
{
    public class SendNotaFiscalHandler
    {
        private readonly INotaFiscalRepository _repository;
        /// <summary>
        /// The loop uses the same respResponse and respCount shape as the other handlers, but with
        /// a limit of one there is never a second attempt.
        /// </summary>
        private Response response;
        private bool respResponse;
        private int respCount;

        public SendNotaFiscalHandler(INotaFiscalRepository repository)
        {
            _repository = repository;
        }

        public async Task Handle()
        {
            try
            {
                LogDesempenho logDesempenho = new LogDesempenho();
                NotaFiscalApi nfApi = new NotaFiscalApi();

                logDesempenho.LogEtapaIni("busca das notas fiscais no banco de dados");
                var listaNFs = await _repository.GetNFs();
                logDesempenho.LogEtapaFim("busca das notas fiscais no banco de dados");

                foreach (var nf in listaNFs)
                {
                    var requestObject = new NotaFiscalRequest()
                    {
                        Notas = new NotaFiscal[] { nf }
                    };

                    respResponse = false;
                    respCount = 0;

                    // The body runs once: respCount becomes 1 before the call, so even an
                    // exception ends the loop.
                    while (!respResponse && respCount < 1)
                    {
                        respCount++;
                        try
                        {
                            response = await nfApi.SendNotaFiscal(requestObject);

                            if (response.Error.Equals("0"))
                            {
                                // || short-circuits: if SaveNFStatus returns false,
                                // SaveOrderStatus is not called; either false gives one log line,
                                // and LogRes still runs.
                                if (!_repository.SaveNFStatus(nf.Pedido) || !_repository.SaveOrderStatus(nf.Pedido))
                                {
                                    Log.AddLog("Não foi possível atualizar o status do pedido");
                                }

                                logDesempenho.LogRes();
                                respResponse = true;
                            }
                            else
                            {
                                // Non-"0" answers are final too: the invoice is logged with its
                                // response and not resent in this run.
                                var requestErrorContent = JsonConvert.SerializeObject(requestObject);

                                var path = @"C:/Temp/erro_nota_fiscal_log.txt";

                                if (!File.Exists(path))
                                {
                                    File.Create(path).Close();
                                }

                                using StreamWriter sw = File.AppendText(path);
                                sw.WriteLine(response.ToString());
                                sw.WriteLine(requestErrorContent);
                                sw.Close();

                                respResponse = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only logged; the loop ends, and the next invoice is tried.
                            Log.AddLog(ex);
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }
    }
}
