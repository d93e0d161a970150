/*
 * Sends JSON to a remote store endpoint by HTTP POST. The method name, API key and store id are
 * read from appSettings and placed in the query string.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;

namespace QUARANIA.CrossCutting
{
    public class Envios
    {
        /// <summary>
        /// Posts JSON to the store API; an error status from the server throws HttpRequestException.
        /// </summary>
        public async Task EnviaPost(string JsonSaida, int IDPedido, string Metodo)
        {
            
            string Chave = ConfigurationManager.AppSettings["Chave"];
            string IDLoja = ConfigurationManager.AppSettings["IdLoja"];
            string Url = ConfigurationManager.AppSettings["Url"];

            // A new HttpClient is created and disposed on every call, so no connection state is
            // kept between posts.
            using (HttpClient client = new HttpClient())
            {
                // Values are joined as given, without URL escaping, so Metodo and the configured
                // values must already be valid in a query string.
                string destino = Url + "/api_galletec.php?metodo=" + Metodo + "&api_key=" + Chave + "&id_loja=" + IDLoja;
                using (var response = await client.PostAsync(destino, new StringContent(JsonSaida, UTF8Encoding.UTF8, "application/json")))
                    response.EnsureSuccessStatusCode();
            }

        }
    }
}
