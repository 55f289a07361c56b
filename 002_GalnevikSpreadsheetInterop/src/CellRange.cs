using System;

namespace Galnevik.SpreadsheetInterop
{
	/// <summary>
	/// Spreadsheet cell address range 
	/// </summary>
	public class CellRange
	{
		uint row1;
		uint col1;

		uint row2;
		uint col2;


        /// <summary>
        /// Omitting the finish cell (both zero) makes a single-cell range, e.g. (3,2,0,0) is B3
        /// alone: row 3, column 2.
        /// </summary>
        public CellRange(uint rowNum1, uint colNum1, uint rowNum2, uint colNum2)
		{
			if (rowNum2 == 0 && colNum2 == 0)
			{
				rowNum2 = rowNum1;
				colNum2 = colNum1;
			}

			// Zero means an unset 1-based address and is rejected.
			if (rowNum1 == 0 || colNum1 == 0 || rowNum2 == 0 || colNum2 == 0) throw new ArgumentException("Empty cell addresses for named range");

			// The start must be the top-left corner; reversed corners throw rather than being
			// swapped.
			if (rowNum1 > rowNum2 || colNum1 > colNum2) throw new ArgumentException("Incorrect start and finish cell addresses for named range");

			this.row1 = rowNum1;
			this.col1 = colNum1;
			this.row2 = rowNum2;
			this.col2 = colNum2;
		}


		/// <summary>
		/// Start cell column number (1-Based)
		/// </summary>
		public uint Col1
		{
			get
			{
				return this.col1;
			}
		}


		/// <summary>
		/// Start cell row number (1-based)
		/// </summary>
		public uint Row1
		{
			get
			{
				return this.row1;
			}
		}

		/// <summary>
		/// Finish cell column number (1-Based)
		/// </summary>
		public uint Col2
		{
			get
			{
				return this.col2;
			}
		}


		/// <summary>
		/// Finish cell row number (1-based)
		/// </summary>
		public uint Row2
		{
			get
			{
				return this.row2;
			}
		}
	}
}
