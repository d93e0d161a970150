/*
 * Static helpers for document numbers and receipt layout. They cover CPF validation, CNPJ, IE and
 * CPF formatting and stripping, EAN check digits and zero padding, QR code bitmaps, and
 * fixed-width text lines. Only GerarQRCode allocates a resource, a Bitmap that the caller owns.
 */
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace QUARANIA.CrossCutting
{
    public static class Uteis
    {

        /// <summary>
        /// Takes a CPF with or without dots and dashes, but any other separator or non-digit makes
        /// int.Parse throw. The string must have 11 digits, not all the same. Both check digits are
        /// verified with weights 10..2 and 11..2, mod 11, where a remainder of 0 or 1 means digit
        /// 0.
        /// </summary>
        public static bool ValidaCPF(string vrCPF)
        {
            string valor = vrCPF.Replace(".", "");
            valor = valor.Replace("-", "");

            if (valor.Length != 11)
                return false;

            bool igual = true;
            for (int i = 1; i < 11 && igual; i++)
                if (valor[i] != valor[0])
                    igual = false;

            // "12345678909" passes the checksum and needs its own rejection. The weighted sum of
            // 1..9 is 210, 210 % 11 = 1, so the first check digit is 0. The second sum is 255, 255
            // % 11 = 2, so the second digit is 9.
            if (igual || valor == "12345678909")
                return false;

            int[] numeros = new int[11];
            for (int i = 0; i < 11; i++)
                numeros[i] = int.Parse(
                  valor[i].ToString());

            int soma = 0;
            for (int i = 0; i < 9; i++)
                soma += (10 - i) * numeros[i];

            int resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                    return false;
            }
            else if (numeros[9] != 11 - resultado)
                return false;

            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += (11 - i) * numeros[i];

            resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                    return false;
            }
            else
                if (numeros[10] != 11 - resultado)
                return false;

            return true;
        }

        /// <summary>
        /// Convert.ToUInt64 accepts digits only, so pass unformatted input. Leading zeros are
        /// restored by the mask, so "191" becomes "00.000.000/0001-91".
        /// </summary>
        public static string FormatCNPJ(string CNPJ)
        {
            return Convert.ToUInt64(CNPJ).ToString(@"00\.000\.000\/0000\-00");
        }

        public static string FormatIE(string IE)
        {
            return Convert.ToUInt64(IE).ToString(@"000\.000\.000\.000");
        }

        public static string FormatCPF(string CPF)
        {
            return Convert.ToUInt64(CPF).ToString(@"000\.000\.000\-00");
        }

        /// <summary>
        /// Reverses the Format methods by removing dots, dashes and slashes; other characters are
        /// kept.
        /// </summary>
        public static string SemFormatacao(string Codigo)
        {
            return Codigo
                          .Replace(".", string.Empty)
                          .Replace("-", string.Empty)
                          .Replace("/", string.Empty);
        }

        /// <summary>
        /// Index 0 and every even index weigh 3, odd indices weigh 1. The appended digit raises the
        /// sum to the next multiple of ten. For example, "123" gives 3+2+9=14, so the digit is 6
        /// and the result is "1236".
        /// </summary>
        public static string CalculaDigitoEan(string nr)
        {
            int soma = 0;
            for (int i = 0; i < nr.Length; i++)
            {
                if (i == 0)
                {
                    soma = Convert.ToInt32(nr.Substring(i, 1)) * 3;
                }
                else
                {
                    if (i % 2 == 0)
                    {
                        soma += Convert.ToInt32(nr.Substring(i, 1)) * 3;
                    }
                    else
                    {
                        soma += Convert.ToInt32(nr.Substring(i, 1));
                    }
                }
            }
            int valorAcima = soma;
            while (valorAcima % 10 != 0)
            {
                valorAcima++;
            }

            int digito = valorAcima - soma;

            return nr.Insert(nr.Length, digito.ToString());
        }

        public static Bitmap GerarQRCode(int width, int height, string text)
        {
            try
            {
                BarcodeWriter writer = new BarcodeWriter();
                EncodingOptions options = new EncodingOptions
                {
                    Width = width,
                    Height = height,
                    Margin = 0
                };

                writer.Options = options;
                writer.Format = BarcodeFormat.QR_CODE;
                // The generated bitmap is copied and then disposed, so the returned copy is
                // independent and the caller must dispose it.
                using (Bitmap gerado = writer.Write(text))
                    return new Bitmap(gerado);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Left-pads with zeros up to QtdZeros characters, so "7" with 3 gives "007". A longer
        /// input is returned unchanged because diferenca is negative.
        /// </summary>
        public static string CalculaZeros(string numero, int QtdZeros)
        {
            int NrOriginal = numero.Length;
            int diferenca = QtdZeros - NrOriginal;
            string novoset = numero;
            for (int i = 0; i < diferenca; i++)
            {
                novoset = "0" + novoset;
            }
            return novoset;
        }

        /// <summary>
        /// Needs at least 44 characters, otherwise Substring throws ArgumentOutOfRangeException.
        /// Characters 0 to 23 become six space-separated groups of four, and characters 24 to 43
        /// become five groups. Anything beyond 44 is dropped.
        /// </summary>
        public static string[] CalculaOcteto(string StrIn)
        {
            string[] linhas = new string[2];
            string str = StrIn.Substring(0, 4) + " ";

            str += StrIn.Substring(4, 4) + " ";

            str += StrIn.Substring(8, 4) + " ";

            str += StrIn.Substring(12, 4) + " ";

            str += StrIn.Substring(16, 4) + " ";

            str += StrIn.Substring(20, 4) + " ";
            linhas[0] = str;

            str = "";
            str += StrIn.Substring(24, 4) + " ";

            str += StrIn.Substring(28, 4) + " ";

            str += StrIn.Substring(32, 4) + " ";

            str += StrIn.Substring(36, 4) + " ";

            str += StrIn.Substring(40, 4);

            linhas[1] = str;
            return linhas;
        }

        /// <summary>
        /// Fills the gap with caracter so the line is NrColumns wide. "Total" and "9,90" in 20
        /// columns get 11 dots. If the two texts already exceed NrColunas, nothing is added and the
        /// result is wider.
        /// </summary>
        public static string CalculaLinha(string StrEsq, string StrDir, int NrColunas, string caracter = ".")
        {
            int NrEsq = StrEsq.Length;
            int NrDir = StrDir.Length;
            int Resultado = NrColunas - (NrEsq + NrDir);
            string pontos = "";
            for (int i = 0; i < Resultado; i++)
            {
                pontos += caracter;
            }

            return StrEsq + pontos + StrDir;
        }
    }
}
