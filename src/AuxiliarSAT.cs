/*
 * Builds the XML of a SAT electronic receipt (CFe) for one sale. GeraXml fills a CFe object that
 * the caller supplies, in a fixed order. First it sets identification data, mostly read from
 * appSettings. Then it adds one detail item for each on-screen product and one payment entry for
 * each payment record. Last it returns the library's XML for the whole object. Product barcodes
 * are built with Uteis.CalculaZeros followed by Uteis.CalculaDigitoEan.
 */
using Microsoft.Extensions.Logging;
using OpenAC.Net.Sat;
using OpenAC.Net.Sat.Demo;
using OpenAC.Net.Sat.Extrato.FastReport.OpenSource;
using System;
using System.Collections.Generic;
using System.Configuration;
using Wl.Domain;

namespace QUARANIA.CrossCutting
{
    public class AuxiliarSAT
    {
        private ILogger logger;

        OpenAC.Net.Sat.CFe cfeAtual;
        CFeCanc cfeCancAtual;
        SatRede redeAtual;
        OpenConfig config;
        OpenSat acbrSat;
        ExtratoFastOpen extrato;

        /// <summary>
        /// Changes objCFe in place. Items and payments are added to whatever it already holds, so
        /// passing the same object twice adds them again. A missing appSettings key gives null for
        /// that field.
        /// </summary>
        public string GeraXml(CFe objCFe, List<ProdutosTelaDomain> ModelTela, List<ModelPagamentoDomain> ModelPagamentos, string CPF)
        {
            // Ide.CNPJ is a fixed literal and NumeroCaixa is fixed at 1, while the key, the
            // emitter CNPJ and the IE come from configuration.
            objCFe.InfCFe.Ide.CNPJ = "99999999000191";
            objCFe.InfCFe.Ide.SignAC = ConfigurationManager.AppSettings["Chave"];
            objCFe.InfCFe.Ide.NumeroCaixa = 1;
            objCFe.InfCFe.Emit.CNPJ = ConfigurationManager.AppSettings["CNPJ"];
            objCFe.InfCFe.Emit.IE = ConfigurationManager.AppSettings["IE"];
            objCFe.InfCFe.Dest.CPF = CPF;
            // contador gives each NItem its 1-based position in ModelTela order, so the first
            // product is item 1.
            int contador = 0;
            foreach (ProdutosTelaDomain item in ModelTela)
            {
                contador++;
                var d1 = objCFe.InfCFe.Det.AddNew();
                d1.NItem = contador;
                d1.Prod.CProd = item.ID.ToString();
                d1.Prod.XProd = item.LbText;
                d1.Prod.NCM = item.NCM;
                d1.Prod.CFOP = ConfigurationManager.AppSettings["CFOP"];
                d1.Prod.UCom = ConfigurationManager.AppSettings["UCom"];
                d1.Prod.QCom = Convert.ToDecimal(item.qtd);
                d1.Prod.VUnCom = Convert.ToDecimal(item.LbPreco);
                d1.Prod.IndRegra = IndRegra.None;
                // IdExterno is left-padded to 13 characters and then gets a check digit appended,
                // giving 14 characters. For example, "123" becomes "0000000000123". Its weighted
                // sum is 1×3+2+3×3=14, so the digit is 6 and the result is "00000000001236". An
                // IdExterno longer than 13 characters is not padded.
                d1.Prod.CEAN = Uteis.CalculaDigitoEan(Uteis.CalculaZeros(item.IdExterno, 13));
                // Every item gets the same tax groups: ICMS ImpostoIcmsSn102 with national origin,
                // and PIS and COFINS with CSTs from configuration. The item's own data does not
                // change the tax.
                d1.Imposto.Imposto = new ImpostoIcms
                {
                    Icms = new ImpostoIcmsSn102
                    {
                        Orig = OrigemMercadoria.Nacional,
                        Csosn = ConfigurationManager.AppSettings["Csosn"]
                    }
                };
                d1.Imposto.Pis.Pis = new ImpostoPisSn()
                {
                    Cst = ConfigurationManager.AppSettings["CstPis"]
                };
                d1.Imposto.Cofins.Cofins = new ImpostoCofinsSn()
                {
                    Cst = ConfigurationManager.AppSettings["CstCofins"]
                };
            }


            foreach (ModelPagamentoDomain pagamento in ModelPagamentos)
            {
                // Codes 6 to 9, code 14 and any code not listed keep this CartaoDeDebito default.
                CodigoMP tipo = CodigoMP.CartaoDeDebito;
                switch (pagamento.TipoPagamento)
                {
                    case 1:
                        tipo = CodigoMP.Dinheiro;
                        break;
                    case 15:
                        tipo = CodigoMP.BoletoBancario;
                        break;
                    case 3:
                        tipo = CodigoMP.CartaoDeDebito;
                        break;
                    case 4:
                        tipo = CodigoMP.CartaoDeCredito;
                        break;
                    case 2:
                        tipo = CodigoMP.Cheque;
                        break;
                    case 5:
                        tipo = CodigoMP.CreditoLoja;
                        break;
                    case 16:
                        tipo = CodigoMP.DepositoBancario;
                        break;
                    case 91:
                        tipo = CodigoMP.EncargosFinanceiros;
                        break;
                    case 17:
                        tipo = CodigoMP.Pix;
                        break;
                    case 19:
                        tipo = CodigoMP.QrCode;
                        break;
                    case 90:
                        tipo = CodigoMP.SemPagamento;
                        break;
                    case 18:
                        tipo = CodigoMP.TransferenciaBancaria;
                        break;
                    case 10:
                        tipo = CodigoMP.ValeAlimentacao;
                        break;
                    case 13:
                        tipo = CodigoMP.ValeCombustivel;
                        break;
                    case 12:
                        tipo = CodigoMP.ValeRefeicao;
                        break;
                    case 11:
                        tipo = CodigoMP.ValeTransporte;
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 14:
                        break;
                }

                // Each payment record becomes exactly one entry, with Valor converted to decimal.
                objCFe.InfCFe.Pagto.Pagamentos.Add(new CFePgtoMp { CMp = tipo, VMp = Convert.ToDecimal(pagamento.Valor) });
            }

            // The same configured message goes into the additional information of every receipt.
            objCFe.InfCFe.InfAdic.InfCpl = ConfigurationManager.AppSettings["Mensagem"];
            return objCFe.GetXml();
        }

      
    }
}
