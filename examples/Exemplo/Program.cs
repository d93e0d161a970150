/*
 * Runs one sample sale end to end. Two products and two payments go through AuxiliarSAT.GeraXml
 * and the resulting XML is printed. The CPF from the command line is checked and formatted, and
 * the CNPJ and IE come from app settings. Then it prints receipt lines and the key in groups,
 * writes qrcode.png and posts a JSON summary through Envios.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using OpenAC.Net.Sat;
using QUARANIA.CrossCutting;
using Wl.Domain;

namespace Exemplo
{
    class Program
    {
        static void Main(string[] args)
        {
            // Main needs the CPF as its first argument, and with none args[0] throws. The
            // digits-only form goes to the XML and to FormatCPF, while ValidaCPF gets the text as
            // typed, which it accepts with dots and dash.
            string cpf = args[0], cpfDigitos = Uteis.SemFormatacao(cpf);
            string chave = "35261211222333000181590000000010000012345678";
            var produtos = new List<ProdutosTelaDomain>
            {
                new ProdutosTelaDomain { ID = 1, LbText = "Cafe", NCM = "09012100", qtd = 2, LbPreco = 10.5m, IdExterno = "789100031550" },
                new ProdutosTelaDomain { ID = 2, LbText = "Pao de queijo", NCM = "19052090", qtd = 1, LbPreco = 6m, IdExterno = "123" }
            };
            var pagamentos = new List<ModelPagamentoDomain>
            {
                new ModelPagamentoDomain { TipoPagamento = 1, Valor = 20m },
                new ModelPagamentoDomain { TipoPagamento = 17, Valor = 7m }
            };

            Console.WriteLine(new AuxiliarSAT().GeraXml(new CFe(), produtos, pagamentos, cpfDigitos));

            bool valido = Uteis.ValidaCPF(cpf);
            Console.WriteLine("CPF " + cpf + (valido ? " valido: " + Uteis.FormatCPF(cpfDigitos) : " invalido"));
            Console.WriteLine("CNPJ " + Uteis.FormatCNPJ(ConfigurationManager.AppSettings["CNPJ"]));
            Console.WriteLine("IE " + Uteis.FormatIE(ConfigurationManager.AppSettings["IE"]));

            foreach (var produto in produtos)
                Console.WriteLine(Uteis.CalculaLinha(produto.LbText, (produto.qtd * produto.LbPreco).ToString("0.00"), 40));
            foreach (var linha in Uteis.CalculaOcteto(chave))
                Console.WriteLine(linha);

            using (var qrCode = Uteis.GerarQRCode(200, 200, chave))
                qrCode.Save("qrcode.png");
            Console.WriteLine("qrcode.png salvo");

            // The fixed total 27.00 matches this sale: products 2 × 10.50 + 6 = 27, payments 20 +
            // 7 = 27. Wait blocks until the POST ends, so a failure surfaces here wrapped in
            // AggregateException, and something must be listening at the Url setting, such as
            // LojaApi.
            new Envios().EnviaPost("{\"cpf\":\"" + cpfDigitos + "\",\"total\":27.00}", 1, "venda").Wait();
            Console.WriteLine("Venda enviada");
        }
    }
}
