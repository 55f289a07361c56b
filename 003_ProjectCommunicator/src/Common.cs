/*
 * Numeric text is normalised for parsing, strings are truncated, and text is made acceptable to MS
 * Project by swapping or replacing forbidden characters. MSPCulture is an eagerly created
 * singleton that holds the list and decimal separators. It starts from the current .NET culture,
 * and Update overwrites both from the running MS Project application, so ReplaceForbiddenSymbols
 * uses whichever separator was loaded last.
 */
using System;
using Microsoft.Office.Interop.MSProject;
using System.Text.RegularExpressions;
using System.Globalization;

namespace ProjectCommunicator 
{
    public static class Common
    {
        /// <summary>
        /// Replacement for forbidden symbol
        /// </summary>
        public const string ReplaceSymbol = "_";

        /// <summary>
        /// Returns the first run of an optional minus sign and digits, optionally with a '.' or ','
        /// decimal part. For example, "x12.5y" gives "12.5" and "12345" gives "12345", because the
        /// repeated 1–3 digit groups join up. A string with no digits gives "0".
        /// </summary>
        public static string CleanNumber(string s)
        {
            Match mat = Regex.Match(s, @"-?( ?\d{1,3})+([\.\,]\d+)?");
            if (mat.Success)
            {
                return mat.Value;
            }
            else
            {
                return "0";
            }
        }

        public static double ToDouble(string s)
        {
            var ds = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            s = CleanNumber(s);
            // Both '.' and ',' become the current decimal separator, so "1.5" and "1,5" parse to
            // the same value under any culture.
            return Convert.ToDouble(s.Replace(".", ds).Replace(",", ds));
        }

        public static string LeadingSubstring(string s, ushort length)
        {
            // Strings that are already short enough come back unchanged; longer ones keep only
            // their first length characters.
            if (s.Length <= length)
            {
                return s;
            }
            else
            {
                return s.Substring(0, length);
            }
        }

        /// <summary>
        /// Замена запрещенных к использованию в MSP символов на символы, указанные не в списке MSP запрещенных символов
        /// </summary>
        /// <param name="s">Строка, содержащая символы</param>
        /// <returns>Возвращает строку методом со сокращением длины строки до 200 символов</returns>
        internal static string ReplaceForbiddenSymbols(string s, string replaceSymbol = Common.ReplaceSymbol)
        {
            string res = s.Replace('[', '(').Replace(']', ')');
            res = res.Replace('\a', '*');

            string forbidden = string.Empty;

            forbidden += MSPCulture.Instance.ListSeparator;

            char rs = '_';
            // An empty replaceSymbol falls back to '_' instead of failing on index 0.
            if (replaceSymbol.Length > 0)
            {
                rs = replaceSymbol[0];
            }

            // Every character of the list separator is replaced, so a separator of several
            // characters is covered.
            foreach (var item in forbidden)
            {
                res = res.Replace(item, rs);
            }

            return Common.LeadingSubstring(res, 200);
        }

        internal static bool StdRateApproxEqual(double rate1, double rate2)
        {
            if (rate1 == 0 || rate2 == 0) return rate1 == rate2;

            // The difference is relative to rate1: 100 and 100.5 give 0.005, which counts as
            // equal. The zero check above avoids dividing by zero.
            return (Math.Abs(rate1 - rate2) / rate1) < 0.01;
        }
    }

    internal class MSPCulture
    {
        static MSPCulture instance = new MSPCulture();

        private MSPCulture()
        {
            listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        public static MSPCulture Instance
        {
            get 
            {
                return instance;
            }
        }

        private string listSeparator;
        public string ListSeparator
        {
            get { return listSeparator; }
        }

        private string decimalSeparator;
        public string DecimalSeparator
        {
            get { return decimalSeparator; }
        }

        public void Update()
        {
            this.listSeparator = PBApp.MSPApp.ListSeparator;
            this.decimalSeparator = PBApp.MSPApp.DecimalSeparator;
        }
    }
}
