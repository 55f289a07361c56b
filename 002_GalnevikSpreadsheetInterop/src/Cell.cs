namespace Galnevik.SpreadsheetInterop
{
	/// <summary>
	/// Cell containing data and styles
	/// </summary>
	public class Cell
	{
		uint row;
		uint col;
		CellContent content;

        /// <summary>
        /// Row and column are stored as given; nothing here checks that they are 1-based or
        /// non-zero.
        /// </summary>
        public Cell(uint rowNum, uint colNum, CellContent content)
		{
			this.col = colNum;
			this.row = rowNum;
			this.content = content;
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
		/// Cell content
		/// </summary>
		public CellContent Content
		{
			get
			{
				return this.content;
			}
		}
	}
}
