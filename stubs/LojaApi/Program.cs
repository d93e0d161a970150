// Stand-in for the store's web API, which can't be had here: listens on the Url setting and, for
// each POST, prints the path, metodo, api_key, id_loja and the JSON body, then answers 200.
using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace LojaApi
{
    class Program
    {
        static void Main()
        {
            string url = ConfigurationManager.AppSettings["Url"];
            var listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            Console.WriteLine("LojaApi ouvindo em " + url);
            while (true)
            {
                var contexto = listener.GetContext();
                var pedido = contexto.Request;
                if (pedido.HttpMethod == "POST")
                {
                    Console.WriteLine("{0} metodo={1} api_key={2} id_loja={3}", pedido.Url.AbsolutePath,
                        pedido.QueryString["metodo"], pedido.QueryString["api_key"], pedido.QueryString["id_loja"]);
                    using (var leitor = new StreamReader(pedido.InputStream))
                        Console.WriteLine(leitor.ReadToEnd());
                }
                contexto.Response.StatusCode = 200;
                contexto.Response.Close();
            }
        }
    }
}
