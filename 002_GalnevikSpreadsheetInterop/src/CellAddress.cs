using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Galnevik.SpreadsheetInterop
{
	/// <summary>
	/// Spreadsheet cell address
	/// </summary>
	public class CellAddress
	{
		uint row;
		uint col;

        public CellAddress(uint rowNum, uint colNum)
		{
			this.col = colNum;
			this.row = rowNum;
		}

        /// <summary>
        /// Parses an A1-style reference such as "B12" case-insensitively; anything without letters
        /// followed by digits throws ArgumentException.
        /// </summary>
        public CellAddress(string address)
        {
            // The pattern is not anchored, so the first letters-then-digits run is taken and
            // surrounding text such as "$" or a sheet prefix is ignored.
            var rex = new Regex(@"([A-Z]+)(\d+)",RegexOptions.IgnoreCase);

            var m = rex.Match(address);

            if (m.Success && m.Groups.Count == 3)
            {
                this.col = getColumnNumber(m.Groups[1].Value);
                this.row = uint.Parse(m.Groups[2].Value);
            }
            else
            {
                throw new ArgumentException("Wrong A1 address format", "address");
            }
        }

		/// <summary>
		/// Cell column number (1-Based)
		/// </summary>
		public uint Col
		{
			get
			{
				return this.col;
			}
		}

		/// <summary>
		/// Cell row number (1-based)
		/// </summary>
		public uint Row
		{
			get
			{
				return this.row;
			}
		}

		/// <summary>
		/// Converts a 1-based column number to letters, e.g. 28 gives "AB" and 702 gives "ZZ"; zero
		/// yields an empty string.
		/// </summary>
		public static string GetColumnName(uint colNum)
		{
			var res = string.Empty;

			while (colNum > 0)
			{
				var modulo = (colNum - 1) % 26;
				res = Convert.ToString(Convert.ToChar(65 + modulo)) + res;
				// Subtracting the remainder before dividing keeps Z (remainder 25) from carrying
				// into the next letter: 26 gives "Z", not "AZ".
				colNum = (colNum - modulo) / 26;
			}

			return res;
		}

        /// <summary>
        /// Base-26 without a zero digit, e.g. "AB" = 1*26 + 2 = 28; letters of either case.
        /// </summary>
        static uint getColumnNumber(string colName)
        {
            uint sum = 0;
            uint mul = 1;

            var bytes = Encoding.ASCII.GetBytes(colName.ToUpperInvariant());

            for (int i = colName.Length - 1; i >= 0; i--)
            {
                // Subtracting 64 maps 'A' to 1; the letters were upper-cased above, as the regex
                // accepts either case.
                sum += (bytes[i] - 64u) * mul;

                mul *= 26;
            }

            return sum;
        }

    }
}
