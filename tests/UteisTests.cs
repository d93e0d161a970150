/*
 * Checks the Uteis helpers directly: CPF validation, the CNPJ, CPF and IE masks and their removal,
 * zero padding with the EAN check digit, a QR code read back with ZXing, and the splitting and
 * dotted filling used for receipt lines.
 */
using ZXing;
using Xunit;

namespace QUARANIA.CrossCutting.Tests
{
    public class UteisTests
    {
        /// <summary>
        /// 111.111.111-11 passes the check-digit arithmetic, so rejecting it shows that repeated
        /// digits are refused on their own. The 10-digit case is refused for its length.
        /// </summary>
        [Theory]
        [InlineData("529.982.247-25", true)]
        [InlineData("529.982.247-24", false)]
        [InlineData("111.111.111-11", false)]
        [InlineData("5299822472", false)]
        public void ValidaCPF(string cpf, bool valido)
        {
            Assert.Equal(valido, Uteis.ValidaCPF(cpf));
        }

        [Fact]
        public void FormataESemFormatacao()
        {
            Assert.Equal("11.222.333/0001-81", Uteis.FormatCNPJ("11222333000181"));
            Assert.Equal("052.998.224-72", Uteis.FormatCPF("05299822472"));
            Assert.Equal("111.222.333.444", Uteis.FormatIE("111222333444"));
            Assert.Equal("11222333000181", Uteis.SemFormatacao("11.222.333/0001-81"));
        }

        [Fact]
        public void CalculaZerosEDigitoEan()
        {
            // Padding never cuts: a value already longer than the target length comes back
            // unchanged.
            Assert.Equal("12345", Uteis.CalculaZeros("12345", 3));
            Assert.Equal("07891000315507", Uteis.CalculaDigitoEan(Uteis.CalculaZeros("789100031550", 13)));
        }

        [Fact]
        public void GerarQRCodeLeDeVolta()
        {
            using (var imagem = Uteis.GerarQRCode(200, 200, "35200111222333000181590000000010000012345678"))
                Assert.Equal("35200111222333000181590000000010000012345678", new BarcodeReader().Decode(imagem).Text);
        }

        [Fact]
        public void CalculaOctetoELinha()
        {
            // The 44 digits split into 11 groups of four. The first line holds 6 groups, each
            // followed by a space, trailing one included, and the second line holds the other 5
            // with no trailing space.
            var linhas = Uteis.CalculaOcteto("35200111222333000181590000000010000012345678");
            Assert.Equal("3520 0111 2223 3300 0181 5900 ", linhas[0]);
            Assert.Equal("0000 0010 0000 1234 5678", linhas[1]);
            // "Cafe" (4) plus "10,50" (5) is 9 characters, so 5 dots fill it to 14.
            Assert.Equal("Cafe.....10,50", Uteis.CalculaLinha("Cafe", "10,50", 14));
            // 13 + 5 = 18 exceeds 14, so no filler is added and the text is not shortened; the
            // fourth argument only picks the fill string.
            Assert.Equal("Cafe expresso10,50", Uteis.CalculaLinha("Cafe expresso", "10,50", 14, " "));
        }
    }
}
