/*
 * Starts an HttpListener on the Url setting, calls EnviaPost and inspects what reaches it. One
 * test checks the method, query string and body of a normal send, and the other checks that a 500
 * answer makes the returned task fail with HttpRequestException.
 */
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace QUARANIA.CrossCutting.Tests
{
    public class EnviosTests
    {
        /// <summary>
        /// The listener must be started before EnviaPost is called or the connection is refused.
        /// HttpListener requires the trailing slash on the prefix, and both tests use the same
        /// prefix.
        /// </summary>
        static HttpListener Ouvinte()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["Url"] + "/");
            listener.Start();
            return listener;
        }

        [Fact]
        public async Task EnviaPostMandaJsonComMetodoChaveELoja()
        {
            using (var listener = Ouvinte())
            {
                // The task is kept rather than awaited so that the listener can accept the
                // request. Awaiting it first would hang until the client gave up, because nobody
                // would answer.
                Task envio = new Envios().EnviaPost("{\"id\":5}", 5, "venda");
                var contexto = await listener.GetContextAsync();
                var pedido = contexto.Request;
                string corpo = new StreamReader(pedido.InputStream).ReadToEnd();
                // Closing sends the default 200 answer, which lets EnviaPost finish; awaiting
                // envio then rethrows anything it raised.
                contexto.Response.Close();
                await envio;

                Assert.Equal("POST", pedido.HttpMethod);
                Assert.Equal("venda", pedido.QueryString["metodo"]);
                Assert.Equal(ConfigurationManager.AppSettings["Chave"], pedido.QueryString["api_key"]);
                Assert.Equal(ConfigurationManager.AppSettings["IdLoja"], pedido.QueryString["id_loja"]);
                Assert.Equal("{\"id\":5}", corpo);
            }
        }

        [Fact]
        public async Task EnviaPostFalhaQuandoOServidorRespondeErro()
        {
            using (var listener = Ouvinte())
            {
                Task envio = new Envios().EnviaPost("{\"id\":5}", 5, "venda");
                var contexto = await listener.GetContextAsync();
                contexto.Response.StatusCode = 500;
                contexto.Response.Close();

                // ThrowsAsync demands exactly HttpRequestException, not a derived type.
                await Assert.ThrowsAsync<HttpRequestException>(() => envio);
            }
        }
    }
}
