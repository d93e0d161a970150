// Stand-in for the OpenAC.Net.Sat library, which no package registry here serves: only the
// members that AuxiliarSAT uses, and GetXml, which writes the CFe-SAT sale XML from them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace OpenAC.Net.Sat
{
    public enum IndRegra { None }

    public enum OrigemMercadoria { Nacional = 0 }

    /// <summary>
    /// Values are the cMP codes of the SAT table; methods with no code of their own there are 99 (others).
    /// </summary>
    public enum CodigoMP
    {
        Dinheiro = 1, Cheque = 2, CartaoDeCredito = 3, CartaoDeDebito = 4, CreditoLoja = 5,
        ValeAlimentacao = 10, ValeRefeicao = 11, ValeCombustivel = 13, BoletoBancario = 15,
        DepositoBancario = 16, Pix = 17, TransferenciaBancaria = 18, SemPagamento = 90,
        QrCode = 99, EncargosFinanceiros = 99, ValeTransporte = 99
    }

    public class CFe
    {
        public InfCFe InfCFe { get; } = new InfCFe();

        public string GetXml()
        {
            var inf = InfCFe;
            var cfe = new XElement("CFe", new XElement("infCFe", new XAttribute("versaoDadosEnt", "0.07"),
                new XElement("ide",
                    new XElement("CNPJ", inf.Ide.CNPJ),
                    new XElement("signAC", inf.Ide.SignAC),
                    new XElement("numeroCaixa", inf.Ide.NumeroCaixa.ToString("000"))),
                new XElement("emit", new XElement("CNPJ", inf.Emit.CNPJ), new XElement("IE", inf.Emit.IE)),
                new XElement("dest", string.IsNullOrEmpty(inf.Dest.CPF) ? null : new XElement("CPF", inf.Dest.CPF)),
                inf.Det.Select(d => new XElement("det", new XAttribute("nItem", d.NItem),
                    new XElement("prod",
                        new XElement("cProd", d.Prod.CProd),
                        new XElement("cEAN", d.Prod.CEAN),
                        new XElement("xProd", d.Prod.XProd),
                        new XElement("NCM", d.Prod.NCM),
                        new XElement("CFOP", d.Prod.CFOP),
                        new XElement("uCom", d.Prod.UCom),
                        new XElement("qCom", Numero(d.Prod.QCom, "0.0000")),
                        new XElement("vUnCom", Numero(d.Prod.VUnCom, "0.00"))),
                    new XElement("imposto",
                        new XElement("ICMS", new XElement("ICMSSN102",
                            new XElement("Orig", (int)d.Imposto.Imposto.Icms.Orig),
                            new XElement("CSOSN", d.Imposto.Imposto.Icms.Csosn))),
                        new XElement("PIS", new XElement("PISSN", new XElement("CST", d.Imposto.Pis.Pis.Cst))),
                        new XElement("COFINS", new XElement("COFINSSN", new XElement("CST", d.Imposto.Cofins.Cofins.Cst)))))),
                new XElement("total"),
                new XElement("pgto", inf.Pagto.Pagamentos.Select(p => new XElement("MP",
                    new XElement("cMP", ((int)p.CMp).ToString("00")),
                    new XElement("vMP", Numero(p.VMp, "0.00"))))),
                new XElement("infAdic", new XElement("infCpl", inf.InfAdic.InfCpl))));
            return cfe.ToString(SaveOptions.DisableFormatting);
        }

        private static string Numero(decimal valor, string formato) => valor.ToString(formato, CultureInfo.InvariantCulture);
    }

    public class InfCFe
    {
        public CFeIde Ide { get; } = new CFeIde();
        public CFeEmit Emit { get; } = new CFeEmit();
        public CFeDest Dest { get; } = new CFeDest();
        public CFeDetCollection Det { get; } = new CFeDetCollection();
        public CFePgto Pagto { get; } = new CFePgto();
        public CFeInfAdic InfAdic { get; } = new CFeInfAdic();
    }

    public class CFeIde
    {
        public string CNPJ { get; set; }
        public string SignAC { get; set; }
        public int NumeroCaixa { get; set; }
    }

    public class CFeEmit
    {
        public string CNPJ { get; set; }
        public string IE { get; set; }
    }

    public class CFeDest
    {
        public string CPF { get; set; }
    }

    public class CFeDetCollection : List<CFeDet>
    {
        public CFeDet AddNew()
        {
            var item = new CFeDet();
            Add(item);
            return item;
        }
    }

    public class CFeDet
    {
        public int NItem { get; set; }
        public CFeProd Prod { get; } = new CFeProd();
        public CFeImposto Imposto { get; } = new CFeImposto();
    }

    public class CFeProd
    {
        public string CProd { get; set; }
        public string CEAN { get; set; }
        public string XProd { get; set; }
        public string NCM { get; set; }
        public string CFOP { get; set; }
        public string UCom { get; set; }
        public decimal QCom { get; set; }
        public decimal VUnCom { get; set; }
        public IndRegra IndRegra { get; set; }
    }

    public class CFeImposto
    {
        public ImpostoIcms Imposto { get; set; }
        public ImpostoPis Pis { get; } = new ImpostoPis();
        public ImpostoCofins Cofins { get; } = new ImpostoCofins();
    }

    public class ImpostoIcms
    {
        public ImpostoIcmsSn102 Icms { get; set; }
    }

    public class ImpostoIcmsSn102
    {
        public OrigemMercadoria Orig { get; set; }
        public string Csosn { get; set; }
    }

    public class ImpostoPis
    {
        public ImpostoPisSn Pis { get; set; }
    }

    public class ImpostoPisSn
    {
        public string Cst { get; set; }
    }

    public class ImpostoCofins
    {
        public ImpostoCofinsSn Cofins { get; set; }
    }

    public class ImpostoCofinsSn
    {
        public string Cst { get; set; }
    }

    public class CFePgto
    {
        public List<CFePgtoMp> Pagamentos { get; } = new List<CFePgtoMp>();
    }

    public class CFePgtoMp
    {
        public CodigoMP CMp { get; set; }
        public decimal VMp { get; set; }
    }

    public class CFeInfAdic
    {
        public string InfCpl { get; set; }
    }

    /// <summary>
    /// CFeCanc, SatRede and OpenSat are empty here. In OpenAC.Net.Sat they carry members, and
    /// OpenSat is the component that drives the SAT device, so nothing about their behaviour can be
    /// learned from these classes.
    /// </summary>
    public class CFeCanc { }

    public class SatRede { }

    public class OpenSat { }
}

namespace OpenAC.Net.Sat.Demo
{
    public class OpenConfig { }
}

namespace OpenAC.Net.Sat.Extrato.FastReport.OpenSource
{
    public class ExtratoFastOpen { }
}
