/*
 * Sends product images to the image API, one group of records per request. For each group, Handle
 * calls SendProdutoHandler.DeleteImages with the first record's code and variation. It then maps
 * every record to an ImagemDTONovo and appends the serialized request to a JSON trace file. The
 * request goes through one ImagemApi with at most three attempts, and the retry flag, the counter
 * and the last response are instance fields reset for each group.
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
using AlneVio.Application.DataTransferObjects.Imagem;
using AlneVio.Application.Handlers.Produto;

namespace AlneVio.Application.Handlers.Imagem
{
    public class SendImagemHandler
    {
        private readonly IImagemRepository _repository;
        /// <summary>
        /// Holds the last answer for the third-attempt log; respResponse and respCount hold the
        /// retry state of the current group.
        /// </summary>
        private Response response;
        private bool respResponse;
        private int respCount;

        public SendImagemHandler(IImagemRepository repository)
        {
            _repository = repository;
        }

        public async Task Handle()
        {
            try
            {
                LogDesempenho logDesempenho = new LogDesempenho();
                ImagemApi imagemApi = new ImagemApi();

                logDesempenho.LogEtapaIni("busca das imagens no banco de dados");
                var listaMapaImagens = await _repository.GetImagens();
                logDesempenho.LogEtapaFim("busca das imagens no banco de dados");

                foreach (var listaimagens in listaMapaImagens)
                {
                    // Only the first record supplies the code and variation; an empty group makes
                    // this index throw, and the outer catch logs and rethrows, ending the whole
                    // run.
                    var productId = listaimagens[0].Codigo;
                    var variation = listaimagens[0].Variacao;

                    // Runs once per group, before the send loop and outside its catch, so a throw
                    // here ends the run instead of being retried.
                    await SendProdutoHandler.DeleteImages(productId, variation, true);

                    var arrayImages = new List<ImagemDTONovo>();

                    foreach (var imagem in listaimagens)
                    {
                        var image = new ImagemDTONovo()
                        {
                            Imagem = imagem.Url,
                            Variacao = imagem.Variacao,
                            Codigo = imagem.Codigo,
                            Posicao = imagem.Posicao,
                            Opcao = imagem.Opcao,
                        };

                        arrayImages.Add(image);
                    }

                    var requestData = new ImagemRequest()
                    {
                        Imagens = arrayImages.ToArray()
                    };

                    // Every group's request is appended to imagens_json.txt before the first
                    // attempt, whether or not the send later succeeds.
                    var request = JsonConvert.SerializeObject(requestData);
                    var jsonFile = @"C:/Temp/imagens_json.txt";

                    if (!File.Exists(jsonFile))
                    {
                        File.Create(jsonFile).Close();
                    }

                    using StreamWriter sw = File.AppendText(jsonFile);
                    sw.WriteLine(request);
                    sw.Close();

                    respResponse = false;
                    respCount = 0;

                    // At most three attempts; images still refused after the third are written
                    // to the unsent-images log.
                    while (!respResponse && respCount < 3)
                    {
                        // Counted before the call, so attempts that throw also use up one of the
                        // three.
                        respCount++;
                        try
                        {
                            logDesempenho.LogReq();
                            response = await imagemApi.SendImagem(requestData);

                            // A non-"0" answer leaves respResponse false, so the request is sent
                            // again.
                            if (response.Error.Equals("0"))
                            {
                                logDesempenho.LogRes();
                                respResponse = true;
                            }

                            // Only the response's ToString() is logged, not the request; three
                            // non-"0" answers reach respCount 3 and write a single line.
                            if (!respResponse && respCount == 3)
                            {
                                var path = @"C:/Temp/imagens_nao_enviadas_log.txt";

                                if (!File.Exists(path))
                                {
                                    File.Create(path).Close();
                                }

                                using StreamWriter error_log_file = File.AppendText(path);
                                error_log_file.WriteLine(response.ToString());
                                error_log_file.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged and the group is retried; three throws in a
                            // row end the loop with nothing written to the unsent log.
                            Log.AddLog(ex);
                            respResponse = false;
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
