/*
 * Reads every product from the repository, turns each row into the nested transfer objects the
 * product API expects, and sends them in batches. A static helper asks the same API to clear one
 * product's images. Handle first builds the full list of ProdutoDTO objects, expanding five flat
 * image slots, five characteristic slots and a three-level category path. It then slices that list
 * into pages of Global.OffSetSendProdutos items, serializes each page, appends it to a local text
 * file and posts it through ProdutoApi with up to three attempts. The fields response,
 * respResponse and respCount hold the retry state of the page being sent, while DeleteImages keeps
 * its own local state and returns whether the clearing request was accepted.
 */
using AlneVio.Application.Contracts;
using AlneVio.Application.Core;
using AlneVio.DataTransferObjects;
using AlneVio.Application.DataTransferObjects.Atributo;
using AlneVio.Application.DataTransferObjects.Caracteristica;
using AlneVio.Application.DataTransferObjects.Categoria;
using AlneVio.Application.DataTransferObjects.Imagem;
using AlneVio.Application.DataTransferObjects.Produto;
using AlneVio.Application.Core.Api;
using AlneVio.Application.Handlers;
using AlneVio.Application.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace AlneVio.Application.Handlers
{
    /// <summary>
    /// Holds a repository supplied at construction and the retry state of the batch currently being
    /// sent; Handle is the only instance method, DeleteImages being static.
    /// </summary>
    public class SendProdutoHandler
    {
        /// <summary>
        /// Source of the product rows; Handle awaits GetProdutos once per run, then both reads
        /// Count on the result and enumerates it.
        /// </summary>
        private readonly IProdutoRepository _repository;

        /// <summary>
        /// Last reply received from ProdutoApi.SendProdutos; after the third unaccepted reply for a
        /// batch, its ToString text is what gets written to the not-sent log.
        /// </summary>
        private Response response;
        /// <summary>
        /// Whether the current batch has been accepted, and how many attempts it has used; both are
        /// reset before each batch so the outcome of one batch does not carry into the next.
        /// </summary>
        private bool respResponse;
        private int respCount;

        public SendProdutoHandler(IProdutoRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Runs the whole export; an exception from an individual send is logged and retried inside
        /// the batch loop, while any other exception is logged and rethrown to the caller.
        /// </summary>
        public async Task Handle()
        {
            try
            {
                // Stage timing and request/response markers go through this logger; LogEtapaIni
                // and LogEtapaFim bracket the database read with the same stage text.
                LogDesempenho logDesempenho = new LogDesempenho();
                ProdutoApi produtoApi = new ProdutoApi();

                logDesempenho.LogEtapaIni("busca do produto no banco de dados");
                var qryProduto = await _repository.GetProdutos();
                logDesempenho.LogEtapaFim("busca do produto no banco de dados");
                var qtdProdutos = qryProduto.Count;

                // All products are converted before any request is sent, so an exception while
                // converting any row aborts the run before the first batch goes out.
                var produtosDTO = new List<ProdutoDTO>();

                foreach (var produto in qryProduto)
                {
                    // Up to five images are taken from slots A to E in that order; a blank or
                    // whitespace slot is skipped but the others keep their fixed Posicao, so if
                    // only B and D are filled the images carry positions 2 and 4.
                    var imagens = new List<ImagemDTO>();
                    // Only slot A is marked Principal = 1; when A is blank, none of the images
                    // sent for the product is marked as principal.
                    if (!string.IsNullOrWhiteSpace(produto.ImagemA))
                    {
                        var img = new ImagemDTO()
                        {
                            ImagemBase64 = ImageToBase64.ConvertImageToBase64(produto.ImagemA),
                            Posicao = 1,
                            Generico = 1,
                            Principal = 1,
                            ImagemVariacao = 1,
                        };

                        imagens.Add(img);
                    }
                    if (!string.IsNullOrWhiteSpace(produto.ImagemB))
                    {
                        var img = new ImagemDTO()
                        {
                            ImagemBase64 = ImageToBase64.ConvertImageToBase64(produto.ImagemB),
                            Posicao = 2,
                            Generico = 1,
                            Principal = 0,
                            ImagemVariacao = 1,
                        };

                        imagens.Add(img);
                    }
                    if (!string.IsNullOrWhiteSpace(produto.ImagemC))
                    {
                        var img = new ImagemDTO()
                        {
                            ImagemBase64 = ImageToBase64.ConvertImageToBase64(produto.ImagemC),
                            Posicao = 3,
                            Generico = 1,
                            Principal = 0,
                            ImagemVariacao = 1,
                        };

                        imagens.Add(img);
                    }
                    if (!string.IsNullOrWhiteSpace(produto.ImagemD))
                    {
                        var img = new ImagemDTO()
                        {
                            ImagemBase64 = ImageToBase64.ConvertImageToBase64(produto.ImagemD),
                            Posicao = 4,
                            Generico = 1,
                            Principal = 0,
                            ImagemVariacao = 1,
                        };

                        imagens.Add(img);
                    }
                    if (!string.IsNullOrWhiteSpace(produto.ImagemE))
                    {
                        var img = new ImagemDTO()
                        {
                            ImagemBase64 = ImageToBase64.ConvertImageToBase64(produto.ImagemE),
                            Posicao = 5,
                            Generico = 1,
                            Principal = 0,
                            ImagemVariacao = 1,
                        };

                        imagens.Add(img);
                    }

                    // AtualizaImagem is passed through as the LimparImagens flag; when no slot is
                    // filled an empty image array is sent.
                    var prodImagens = new ImagensDTO()
                    {
                        LimparImagens = produto.AtualizaImagem,
                        Imagens = imagens.ToArray()
                    };

                    // The category list has at most one entry, and it stays empty, so an empty
                    // array is sent, when the top category has code 0 or a blank description.
                    var categorias = new List<CategoriaDTO>();

                    if (produto.CategoriaCodigo != 0 && !string.IsNullOrWhiteSpace(produto.CategoriaDescricao))
                    {
                        // Each of the five characteristic slots is added only when its code is
                        // nonzero and its description non-blank; the attribute takes the slot's
                        // CaracteristicaX description and code, while the characteristic itself is
                        // named and coded from the NomeCaracteristicaX fields, so each
                        // characteristic carries exactly one attribute.
                        var caracteristicas = new List<CaracteristicaDTO>();

                        if (produto.CaracteristicaACodigo != 0 && !string.IsNullOrWhiteSpace(produto.CaracteristicaADescricao))
                        {
                            var atributo = new AtributoDTO()
                            {
                                Nome = produto.CaracteristicaADescricao,
                                Codigo = produto.CaracteristicaACodigo
                            };
                            var atributos = new AtributosDTO()
                            {
                                Atributo = new AtributoDTO[] { atributo }
                            };
                           
                            // Apart from name and code, every characteristic is sent with the same
                            // fixed values: type Produto and Sim for the multiple, filterable,
                            // shown and required flags.
                            var caracteristica = new CaracteristicaDTO()
                            {
                                Nome = produto.NomeCaracteristicaADescricao,
                                Codigo = Convert.ToString(produto.NomeCaracteristicaACodigo),
                                Tipo = "Produto",
                                Multiplo = "Sim",
                                Filtravel = "Sim",
                                ExibeDescricao = "Sim",
                                Obrigatorio = "Sim",
                                Atributos = atributos
                            };

                            caracteristicas.Add(caracteristica);

                        }
                        if (produto.CaracteristicaBCodigo != 0 && !string.IsNullOrWhiteSpace(produto.CaracteristicaBDescricao))
                        {
                            var atributo = new AtributoDTO()
                            {
                                Nome = produto.CaracteristicaBDescricao,
                                Codigo = produto.CaracteristicaBCodigo
                            };
                            var atributos = new AtributosDTO()
                            {
                                Atributo = new AtributoDTO[] { atributo }
                            };
                            var caracteristica = new CaracteristicaDTO()
                            {
                                Nome = produto.NomeCaracteristicaBDescricao,
                                Codigo = Convert.ToString(produto.NomeCaracteristicaBCodigo),
                                Tipo = "Produto",
                                Multiplo = "Sim",
                                Filtravel = "Sim",
                                ExibeDescricao = "Sim",
                                Obrigatorio = "Sim",
                                Atributos = atributos
                            };

                            caracteristicas.Add(caracteristica);

                        }
                        if (produto.CaracteristicaCCodigo != 0 && !string.IsNullOrWhiteSpace(produto.CaracteristicaCDescricao))
                        {
                            var atributo = new AtributoDTO()
                            {
                                Nome = produto.CaracteristicaCDescricao,
                                Codigo = produto.CaracteristicaCCodigo
                            };
                            var atributos = new AtributosDTO()
                            {
                                Atributo = new AtributoDTO[] { atributo }
                            };
                            var caracteristica = new CaracteristicaDTO()
                            {
                                Nome = produto.NomeCaracteristicaCDescricao,
                                Codigo = Convert.ToString(produto.NomeCaracteristicaCCodigo),
                                Tipo = "Produto",
                                Multiplo = "Sim",
                                Filtravel = "Sim",
                                ExibeDescricao = "Sim",
                                Obrigatorio = "Sim",
                                Atributos = atributos
                            };

                            caracteristicas.Add(caracteristica);

                        }
                        if (produto.CaracteristicaDCodigo != 0 && !string.IsNullOrWhiteSpace(produto.CaracteristicaDDescricao))
                        {
                            var atributo = new AtributoDTO()
                            {
                                Nome = produto.CaracteristicaDDescricao,
                                Codigo = produto.CaracteristicaDCodigo
                            };
                            var atributos = new AtributosDTO()
                            {
                                Atributo = new AtributoDTO[] { atributo }
                            };
                            var caracteristica = new CaracteristicaDTO()
                            {
                                Nome = produto.NomeCaracteristicaDDescricao,
                                Codigo = Convert.ToString(produto.NomeCaracteristicaDCodigo),
                                Tipo = "Produto",
                                Multiplo = "Sim",
                                Filtravel = "Sim",
                                ExibeDescricao = "Sim",
                                Obrigatorio = "Sim",
                                Atributos = atributos
                            };

                            caracteristicas.Add(caracteristica);

                        }
                        if (produto.CaracteristicaECodigo != 0 && !string.IsNullOrWhiteSpace(produto.CaracteristicaEDescricao))
                        {
                            var atributo = new AtributoDTO()
                            {
                                Nome = produto.CaracteristicaEDescricao,
                                Codigo = produto.CaracteristicaECodigo
                            };
                            var atributos = new AtributosDTO()
                            {
                                Atributo = new AtributoDTO[] { atributo }
                            };
                            var caracteristica = new CaracteristicaDTO()
                            {
                                Nome = produto.NomeCaracteristicaEDescricao,
                                Codigo = Convert.ToString(produto.NomeCaracteristicaECodigo),
                                Tipo = "Produto",
                                Multiplo = "Sim",
                                Filtravel = "Sim",
                                ExibeDescricao = "Sim",
                                Obrigatorio = "Sim",
                                Atributos = atributos
                            };

                            caracteristicas.Add(caracteristica);

                        }


                        // RenovarCaracteristicas is always 1, including when no slot qualified and
                        // the array is empty.
                        var caracteristicasDTO = new CaracteristicasDTO()
                        {
                            RenovarCaracteristicas = 1,
                            Caracteristica = caracteristicas.ToArray()
                        };

                        // The characteristics hang off this third-level category, so they are sent
                        // only if that level is kept below.
                        var categoriasneto = new CategoriaNetoDTO()
                        {
                            Codigo = Convert.ToString(produto.SubsubCategoriaCodigo),
                            Nome = produto.SubsubCategoriaDescricao,
                            Caracteristicas = caracteristicasDTO

                        };

                        var categoriasNetoDTO = new CategoriasNetoDTO()
                        {
                            CategoriaNeto = categoriasneto
                        };
                        // The third level is replaced by null when the sub-subcategory description
                        // is blank, which drops the characteristics with it; the second level is
                        // always included, even with a blank description or code 0.
                        var categoriafilho = new CategoriaFilhoDTO()
                        {
                            Codigo = Convert.ToString(produto.SubCategoriaCodigo),
                            Nome = produto.SubCategoriaDescricao,
                            CategoriasNeto = string.IsNullOrWhiteSpace(categoriasNetoDTO.CategoriaNeto.Nome) ? null : categoriasNetoDTO,

                        };
                        var categoriasFilhoDTO = new CategoriasFilhoDTO()
                        {
                            CategoriaFilho = categoriafilho
                        };
                        // Top level of the path; only its code and description were checked by the
                        // enclosing if, unlike the two levels under it.
                        var categoriapai = new CategoriaPaiDTO()
                        {
                            Codigo = Convert.ToString(produto.CategoriaCodigo),
                            Nome = produto.CategoriaDescricao,
                            CategoriasFilho = categoriasFilhoDTO

                        };

                        var categoria = new CategoriaDTO()
                        {
                            CategoriaPai = categoriapai

                        };

                        categorias.Add(categoria);
                    }

                    // Whether existing categories are cleared comes from the global setting, not
                    // from the product row.
                    var categoriasDTO = new CategoriasDTO()
                    {
                        LimparCategorias = Global.CategoryClear,
                        Categoria = categorias.ToArray()
                    };

                    // Id is used both as Id and as Codigo; newlines in Detalhamento become <br>
                    // and a null Detalhamento stays null; the inclusion date is formatted as
                    // 24-hour year-month-day text with seconds.
                    var produtoDTO = new ProdutoDTO()
                    {
                        Id = produto.Id,
                        Atualiza = produto.Atualiza,
                        Codigo = produto.Id,
                        CodigoCor = produto.GradeCor,
                        CodigoTam = Convert.ToString(produto.GradeProduto),
                        Titulo = produto.Descricao,
                        Cor = produto.Cor,
                        Tamanho = produto.Tamanho,
                        Variacao = produto.Variacao,
                        Referencia = produto.Referencia,
                        Marca = produto.Marca,
                        Descricao = produto.Detalhamento?.Replace("\n", "<br>"),
                        CaracteristicasTecnicas = produto.InformacoesAdicionais,
                        Peso = (double)produto.Peso,
                        Medidas = produto.Medidas,
                        Lancamento = produto.Lancamento,
                        Destaque = produto.Vitrine,
                        Genero = Convert.ToString(produto.Genero),
                        Status = produto.Status,
                        Ean = produto.EanGtin,
                        MetaTitle = produto.MetaTitle,
                        MetaKeywords = produto.MetaKeywords,
                        Ncm = produto.Ncm,
                        NcmOrigem = Convert.ToInt32(produto.NcmOrigem),
                        DataCadastro = produto.DataInclusao.ToString("yyyy-MM-dd HH:mm:ss"),
                        Imagens = prodImagens,
                        Categorias = categoriasDTO
                    };

                    produtosDTO.Add(produtoDTO);

                }

                // Number of batches as a fraction, rounded up by the loop condition: 25 products
                // with a batch size of 10 give 2.5, so three batches run; an empty product list
                // gives 0 and no request is sent.
                var paging = (double)produtosDTO.Count / Global.OffSetSendProdutos;

                int i = 1;
                while (i <= Math.Ceiling(paging))
                {
                    var produtoDTORow = new List<ProdutoDTO>();
                    // End index of batch i, capped at the list size: in that example the third
                    // batch computes 10 * 3 = 30, which is capped to 25.
                    int maxRange = Global.OffSetSendProdutos * i > produtosDTO.Count ? produtosDTO.Count : (Global.OffSetSendProdutos * i);
                    // Start index of batch i is (i - 1) times the batch size, so in the example
                    // the batches cover indexes 0-9, 10-19 and 20-24.
                    int rowset = (Global.OffSetSendProdutos * i) - Global.OffSetSendProdutos;

                    for (int j = rowset; j < maxRange; j++)
                    {
                        produtoDTORow.Add(produtosDTO[j]);
                    }

                    var requestData = new ProdutoRequest()
                    {
                        Produtos = produtoDTORow.ToArray()
                    };

                    // Reset per batch so the retry loop below starts with no success and no
                    // attempts used.
                    respResponse = false;
                    respCount = 0;

                    // The serialized request is appended as one line to a local file before
                    // sending, so every batch is recorded whether or not the API accepts it; the
                    // file is created first if it does not exist.
                    var sJson = JsonConvert.SerializeObject(requestData);

                    var jsonFile = @"C:/Temp/produtos_json.txt";
                    if (!File.Exists(jsonFile))
                    {
                        File.Create(jsonFile).Close();
                    }
                    StreamWriter jsonWriter = System.IO.File.AppendText(jsonFile);

                    jsonWriter.WriteLine(sJson);

                    jsonWriter.Close();

                    // Each batch gets at most three attempts: respCount starts at 0 and the loop
                    // stops once it reaches 3. A success ends the loop early.
                    while (!respResponse && respCount < 3)
                    {
                        // Counted before the call, so the attempt number is already 1, 2 or 3 when
                        // the reply is checked.
                        respCount++;
                        try
                        {
                            logDesempenho.LogReq();
                            // A reply counts as success only when its Error field equals the
                            // string 0; any other value leads to another attempt while attempts
                            // remain.
                            response = await produtoApi.SendProdutos(requestData);

                            if (response.Error.Equals("0"))
                            {
                                logDesempenho.LogRes();
                                respResponse = true;
                            }
                            
                            // After the third unaccepted reply the reply text is appended to a
                            // separate file; the loop then ends and the next batch is still sent.
                            if (!respResponse && respCount == 3)
                            {
                                var logFile = @"C:/Temp/produtos_nao_enviados_log.txt";
                                if (!File.Exists(logFile))
                                {
                                    File.Create(logFile).Close();
                                }
                                StreamWriter logWriter = System.IO.File.AppendText(logFile);

                                logWriter.WriteLine(response.ToString());

                                logWriter.Close();
                            }

                        }
                        catch (Exception e)
                        {
                            // A thrown send is logged and counts as a used attempt; if the third
                            // attempt throws, nothing is written to the not-sent file because that
                            // write sits inside the try.
                            Log.AddLog(e);
                            respResponse = false;

                        }
                    }

                    // Batches are sent one after another, each awaited; a batch that fails all
                    // attempts does not stop the batches after it.
                    i++;

                }

            }

            catch (Exception e)
            {

                // Rethrown after logging so the caller sees the failure; batches already sent are
                // not undone.
                Log.AddLog(e);

                throw;

            }

        }


        /// <summary>
        /// Sends a one-product request asking the API to clear that product's images, addressed to
        /// either the color or the size variant, and returns true only for an accepted reply.
        /// </summary>
        public static async Task<bool> DeleteImages(string code, string variantCode, bool isVariantColor)
        {
            ProdutoApi produtoApi = new ProdutoApi();

            // Atualiza and LimparImagens are both set to 1 and no images are supplied.
            var produtoDTO = new ProdutoImagemDTO()
            {
                Atualiza = 1,
                Codigo = code,
                Imagens = new ImagensDTO() { LimparImagens = 1, Imagens = null }
            };

            var produtos = new ProdutoImagemDTO[] { produtoDTO };

            // isVariantColor chooses which variant field receives variantCode; the other field is
            // left unset.
            if (isVariantColor)
            {
                produtoDTO.CodigoCor = variantCode;
            }
            else
            {
                produtoDTO.CodigoTam = variantCode;
            }


            var requestData = new ProdutoImagemRequest()
            {
                Produtos = produtos
            };



            bool respResponse = false;
            int respCount = 0;

            // At most three calls are made, and every way out of the loop is one of the returns
            // inside it: a reply with Error 0 returns true, and the third unaccepted reply returns
            // false.
            while (!respResponse && respCount <= 3)
            {
                respCount++;
                try
                {
                    var response = await produtoApi.SendProdutosDeleteImages(requestData);

                    if (response.Error.Equals("0"))
                    {
                        respResponse = true;
                        return true;
                    }

                    // respCount was incremented before the call, so this is the third reply.
                    if (respCount == 3)
                    {
                        return false;
                    }

                }
                catch (Exception)
                {
                    // Unlike Handle, an exception here is neither logged nor retried; the first
                    // one makes the method return false.
                    respResponse = false;

                    return false;
                }
            }

            return false;
        }
    }
}
