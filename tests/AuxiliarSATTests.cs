/*
 * Feeds two products and two payments through GeraXml, parses the string it returns and checks the
 * infCFe element. The test covers item numbering, EAN padding, number formats, values copied from
 * app settings, the buyer CPF and the translation of payment codes, so it needs the same settings
 * file GeraXml reads.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;
using OpenAC.Net.Sat;
using Wl.Domain;
using Xunit;

namespace QUARANIA.CrossCutting.Tests
{
    public class AuxiliarSATTests
    {
        [Fact]
        public void GeraXmlNumeraItensMontaEanEMapeiaPagamentos()
        {
            // IdExterno values "1" and "789" show the EAN padding. Each is zero-padded to 13
            // digits and then gets one check digit, giving 14 characters: "0000000000001" + "7"
            // and "0000000000789" + "4".
            var produtos = new List<ProdutosTelaDomain>
            {
                new ProdutosTelaDomain { ID = 7, LbText = "Cafe", NCM = "09012100", qtd = 2, LbPreco = 10.5m, IdExterno = "1" },
                new ProdutosTelaDomain { ID = 8, LbText = "Pao", NCM = "19052090", qtd = 1, LbPreco = 3m, IdExterno = "789" }
            };
            var pagamentos = new List<ModelPagamentoDomain>
            {
                new ModelPagamentoDomain { TipoPagamento = 1, Valor = 20m },
                new ModelPagamentoDomain { TipoPagamento = 7, Valor = 4m }
            };

            var inf = XElement.Parse(new AuxiliarSAT().GeraXml(new CFe(), produtos, pagamentos, "52998224725")).Element("infCFe");

            var det = inf.Elements("det").ToList();
            // Items are numbered by position in the list, 1 and 2, not by the product IDs 7 and 8.
            Assert.Equal(new[] { "1", "2" }, det.Select(d => d.Attribute("nItem").Value));
            Assert.Equal("00000000000017", det[0].Element("prod").Element("cEAN").Value);
            Assert.Equal("00000000007894", det[1].Element("prod").Element("cEAN").Value);
            // Quantity is written with four decimals and the unit price with two, always with a
            // dot whatever the machine culture.
            Assert.Equal("2.0000", det[0].Element("prod").Element("qCom").Value);
            Assert.Equal("10.50", det[0].Element("prod").Element("vUnCom").Value);
            Assert.Equal(ConfigurationManager.AppSettings["CFOP"], det[1].Element("prod").Element("CFOP").Value);
            Assert.Equal(ConfigurationManager.AppSettings["Csosn"], det[0].Descendants("CSOSN").Single().Value);
            Assert.Equal(ConfigurationManager.AppSettings["CNPJ"], inf.Element("emit").Element("CNPJ").Value);
            // signAC is taken from the same Chave setting that EnviosTests expects as api_key.
            Assert.Equal(ConfigurationManager.AppSettings["Chave"], inf.Element("ide").Element("signAC").Value);
            Assert.Equal(ConfigurationManager.AppSettings["Mensagem"], inf.Element("infAdic").Element("infCpl").Value);
            Assert.Equal("52998224725", inf.Element("dest").Element("CPF").Value);
            // Type 7 comes out as "04", so GeraXml translates the screen's payment codes rather
            // than copying them, and cMP is padded to two digits.
            Assert.Equal(new[] { "01", "04" }, inf.Element("pgto").Elements("MP").Select(m => m.Element("cMP").Value));
        }
    }
}
