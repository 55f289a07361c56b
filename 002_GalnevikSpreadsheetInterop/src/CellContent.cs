using System;

namespace Galnevik.SpreadsheetInterop
{
	/// <summary>
	/// Content of a Spreadsheet Cell
	/// </summary>
	public class CellContent
	{

        /// <summary>
        /// The style id is the string key under which the workbook style was registered.
        /// </summary>
        public CellContent(CellData value, String styleId)
		{
			this.Value = value;
			this.StyleId = styleId;
		}

		public CellData Value { get; set; }

		public string StyleId { get; set; }
	}
}
