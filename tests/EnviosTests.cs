using System.Configuration;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace QUARANIA.CrossCutting.Tests
{
    public class EnviosTests
    {
        [Fact]
        public async Task EnviaPostMandaJsonComMetodoChaveELoja()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["Url"] + "/");
            listener.Start();
            try
            {
                Task envio = new Envios().EnviaPost("{\"id\":5}", 5, "venda");
                var contexto = await listener.GetContextAsync();
                var pedido = contexto.Request;
                string corpo = new StreamReader(pedido.InputStream).ReadToEnd();
                contexto.Response.Close();
                await envio;

                Assert.Equal("POST", pedido.HttpMethod);
                Assert.Equal("venda", pedido.QueryString["metodo"]);
                Assert.Equal(ConfigurationManager.AppSettings["Chave"], pedido.QueryString["api_key"]);
                Assert.Equal(ConfigurationManager.AppSettings["IdLoja"], pedido.QueryString["id_loja"]);
                Assert.Equal("{\"id\":5}", corpo);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
