// Stand-in for the online store platform's API, which can't be had here. It serves only the
// routes that the integration calls, keeps what it is sent in memory and answers from that.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StoreApi
{
    public class StoreServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _token;

        /// <summary>
        /// The stored product variants, as they were sent.
        /// </summary>
        public List<JObject> Produtos { get; } = new List<JObject>();

        /// <summary>
        /// The store's orders, read from the orders file.
        /// </summary>
        public JArray Pedidos { get; }

        public StoreServer(string prefix, string token, string pedidosFile)
        {
            _listener.Prefixes.Add(prefix);
            _token = token;
            Pedidos = JArray.Parse(File.ReadAllText(pedidosFile));
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var route = context.Request.Url.AbsolutePath;
            var status = 200;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            JObject answer;
            try
            {
                var request = JObject.Parse(body);
                if ((string)request["token"] != _token)
                {
                    status = 401;
                    answer = Result("1", "Token inválido");
                }
                else
                {
                    answer = Route(route, (JObject)request["data"]);
                }
            }
            catch (Exception e)
            {
                status = 400;
                answer = Result("1", e.Message);
            }

            Console.WriteLine(route + " " + body);
            Console.WriteLine("-> " + status + " " + answer.ToString(Formatting.None));

            var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JObject Route(string route, JObject data)
        {
            switch (route)
            {
                case "/saveProdutos/json": return SaveProdutos((JArray)data["produto"]);
                case "/updatePrecosV2/json": return UpdatePrecos((JArray)data["produto"]);
                case "/saveEstoqueV2/json": return SaveEstoque((JArray)data["estoque"]);
                case "/saveImagem/json": return SaveImagem((JArray)data["imagens"]);
                case "/saveNfe/json": return SaveNfe((JArray)data["nfe"]);
                case "/getProdutos/json":
                    return new JObject { ["produtos"] = new JArray(Produtos.Select(p => (string)p["produto_codigo"]).Distinct().Select(c => new JObject { ["codigo"] = c })) };
                case "/getPedidosV2/json": return new JObject { ["pedidos"] = Pedidos };
                default: throw new InvalidOperationException("Rota desconhecida: " + route);
            }
        }

        /// <summary>
        /// An entry that only asks to clear images clears them on its variants; any other entry
        /// stores or replaces its variant.
        /// </summary>
        private JObject SaveProdutos(JArray produtos)
        {
            foreach (JObject produto in produtos)
            {
                var imagens = produto["imagens"] as JObject;
                if (imagens != null && (int?)imagens["limpar_imagens"] == 1 && !(imagens["imagem"] is JArray))
                {
                    var porCor = !string.IsNullOrEmpty((string)produto["produto_codigo_cor"]);
                    var campo = porCor ? "produto_codigo_cor" : "produto_codigo_tam";
                    foreach (var variante in Produtos.Where(p => Same(p, produto, "produto_codigo") && Same(p, produto, campo)))
                    {
                        variante["imagens"] = new JObject { ["imagem"] = new JArray() };
                    }
                }
                else
                {
                    Produtos.RemoveAll(p => Same(p, produto, "produto_codigo") && Same(p, produto, "produto_codigo_cor") && Same(p, produto, "produto_codigo_tam"));
                    Produtos.Add(produto);
                }
            }
            return Result("0", "Produtos gravados");
        }

        private JObject UpdatePrecos(JArray precos)
        {
            foreach (JObject preco in precos)
            {
                var variantes = Produtos.Where(p => Same(p, preco, "produto_codigo_cor")).ToList();
                if (variantes.Count == 0)
                {
                    return Result("41", "Produto não cadastrado");
                }
                variantes.ForEach(v => v.Merge(preco));
            }
            return Result("0", "Preços atualizados");
        }

        /// <summary>
        /// acao 1 adds qtd, 2 subtracts it, 3 sets it.
        /// </summary>
        private JObject SaveEstoque(JArray estoques)
        {
            foreach (JObject estoque in estoques)
            {
                var variantes = Produtos.Where(p => (string)p["produto_codigo_tam"] == (string)estoque["produto_codigo_tamanho"]).ToList();
                if (variantes.Count == 0)
                {
                    return Result("41", "Produto não cadastrado");
                }
                var qtd = (int)estoque["qtd"];
                var acao = (int)estoque["acao"];
                foreach (var variante in variantes)
                {
                    var atual = (int?)variante["qtd"] ?? 0;
                    if (acao == 3 && atual == qtd)
                    {
                        return Result("42", "Mesma quantidade");
                    }
                    variante["qtd"] = acao == 1 ? atual + qtd : acao == 2 ? atual - qtd : qtd;
                }
            }
            return Result("0", "Estoque gravado");
        }

        private JObject SaveImagem(JArray imagens)
        {
            foreach (JObject imagem in imagens)
            {
                var variantes = Produtos.Where(p => (string)p["produto_codigo"] == (string)imagem["codigo"] && (string)p["produto_codigo_cor"] == (string)imagem["variacao"]).ToList();
                if (variantes.Count == 0)
                {
                    return Result("41", "Produto não cadastrado");
                }
                foreach (var variante in variantes)
                {
                    if (!(variante["imagens"]?["imagem"] is JArray lista))
                    {
                        variante["imagens"] = new JObject { ["imagem"] = lista = new JArray() };
                    }
                    lista.Add(new JObject { ["imagem"] = imagem["imagem"], ["posicao"] = imagem["posicao"], ["opcao"] = imagem["opcao"] });
                }
            }
            return Result("0", "Imagens gravadas");
        }

        /// <summary>
        /// Keeps the invoice on its order, which takes the invoice's status.
        /// </summary>
        private JObject SaveNfe(JArray notas)
        {
            foreach (JObject nota in notas)
            {
                var pedido = Pedidos.FirstOrDefault(p => (string)p["codigo_pedido"] == (string)nota["pedido"]);
                if (pedido == null)
                {
                    return Result("41", "Pedido não encontrado");
                }
                pedido["nfe"] = nota;
                pedido["codigo_status_pedido"] = nota["status_pedido"];
            }
            return Result("0", "Nota fiscal gravada");
        }

        private static bool Same(JObject a, JObject b, string campo)
        {
            return (string)a[campo] == (string)b[campo];
        }

        private static JObject Result(string error, string message)
        {
            return new JObject { ["error"] = error, ["message"] = message };
        }
    }
}
