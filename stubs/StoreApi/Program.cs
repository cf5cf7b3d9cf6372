// Stand-in for the online store platform's API (see StoreServer.cs); not the platform itself.
using System;
using System.IO;
using System.Threading;

namespace StoreApi
{
    public class Program
    {
        /// <summary>
        /// Arguments: the listen prefix, the token it accepts, and the JSON file of the store's
        /// orders.
        /// </summary>
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            var token = args.Length > 1 ? args[1] : "alnevio-local";
            var pedidos = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pedidos.json");

            var server = new StoreServer(prefix, token, pedidos);
            server.Start();
            Console.WriteLine("Loja (stand-in) ouvindo em " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
