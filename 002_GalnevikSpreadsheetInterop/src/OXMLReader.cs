/*
 * Reads an .xlsx package with the Open XML SDK into the library's Workbook model. LoadWorkbook
 * first builds styles, keyed by position, and a shared-string map, because cell decoding needs
 * both. It then copies the custom XML parts and package properties, reads each sheet's rows and
 * cells into a new Worksheet, and attaches the defined names that belong to that sheet. Numeric
 * cells become dates when their style's number format is a date format. LoadWithoutData copies
 * only the custom XML parts and package properties.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;
using Wb = DocumentFormat.OpenXml.Spreadsheet.Workbook;
using SsCell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;


namespace Galnevik.SpreadsheetInterop
{
	public class OXMLReader
	{
		/// <summary>
		/// Load spreadsheet from xlsx file
		/// </summary>
		/// <param name="filename">Path to source XLSX file</param>
		/// <returns>Workbook instance</returns>
		public static Workbook LoadWorkbook(string filename)
		{
			var wb = new Workbook("", false);

			using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filename, false))
			{
				var workbookPart = spreadsheetDocument.WorkbookPart;

				if (workbookPart.WorkbookStylesPart != null)
				{
					loadWorkbookStyles(workbookPart.WorkbookStylesPart, wb);
				}

				// Maps each shared-string index to its text; a package without the table gets an
				// empty map.
				var sharedStringsDic = workbookPart.SharedStringTablePart != null
					? loadSharedStrings(workbookPart.SharedStringTablePart.SharedStringTable)
					: new Dictionary<uint, string>();

                foreach (var part in workbookPart.CustomXmlParts)
                {
                    using (var stream = part.GetStream())
                    {
                        var doc = new XmlDocument();
                        // A null resolver keeps XmlDocument from fetching external DTDs or
                        // entities while loading.
                        doc.XmlResolver = null;
                        doc.Load(stream);

                        wb.CustomXmlDocs.Add(doc);
                    }
                }

                if (spreadsheetDocument.PackageProperties != null)
                {
                    wb.CoreProperties.Modified = spreadsheetDocument.PackageProperties.Modified;

                    wb.CoreProperties.ContentStatus = spreadsheetDocument.PackageProperties.ContentStatus;
                }

				var sheets = workbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>();

				foreach (var sheet in sheets)
				{
					// Worksheets are added in the order of the workbook's sheets element, before
					// their cells are read.
					var ws = wb.AddWorksheet(sheet.Name, false);

					if (sheet != null)
					{
						var relationshipId = sheet.Id.Value;

						var worksheetPart = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(relationshipId);
						var worksheet = worksheetPart.Worksheet;

						var sheetData = worksheet.GetFirstChild<SheetData>();

						var rows = sheetData.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>();

						uint rowNum = 0;
						foreach (var r in rows)
						{
							// A row or cell without its optional reference follows the previous one.
							rowNum = r.RowIndex != null ? r.RowIndex.Value : rowNum + 1;
							// colNum restarts at 0 for each row and tracks the last column seen,
							// so after C5 a cell without a reference lands at D5.
							uint colNum = 0;
							for (int i = 0; i < r.Descendants<SsCell>().Count(); i++)
							{
								var cell = r.Descendants<SsCell>().ElementAt(i);

								var cellAddress = cell.CellReference != null ? new CellAddress(cell.CellReference) : new CellAddress(rowNum, colNum + 1);
								colNum = cellAddress.Col;

								// Styles must already be loaded, because getCellValue looks up the
								// cell's style index in wb.Styles to detect dates.
								ws.SetCellValue(cellAddress.Row, cellAddress.Col, getCellValue(cell,wb.Styles, sharedStringsDic));
							}
						}
					}

					// Runs once per sheet over the workbook-wide defined names; address entries
					// are kept only when their sheet prefix matches this worksheet's name.
					loadNamedRanges(workbookPart.Workbook.DefinedNames, ws);
				}


			}

			return wb;
		}

        /// <summary>
        /// Opens the package read-only and copies only custom XML parts and package properties; no
        /// styles, sheets or cells are read and no worksheets are added.
        /// </summary>
        public static Workbook LoadWithoutData(string filename)
        {
            var wb = new Workbook("", false);

            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filename, false))
            {
                var workbookPart = spreadsheetDocument.WorkbookPart;

                foreach (var part in workbookPart.CustomXmlParts)
                {
                    using (var stream = part.GetStream())
                    {
                        var doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(stream);

                        wb.CustomXmlDocs.Add(doc);
                    }
                }

                if (spreadsheetDocument.PackageProperties != null)
                {
                    wb.CoreProperties.Modified = spreadsheetDocument.PackageProperties.Modified;

                    wb.CoreProperties.ContentStatus = spreadsheetDocument.PackageProperties.ContentStatus;
                }
            }

            return wb;
        }


		#region Reader implementation

		private static void loadWorkbookStyles(WorkbookStylesPart stylesPart, Workbook wb)
		{
			var stylesSheet = stylesPart.Stylesheet;

			// Holds the ids of custom number formats whose code has a d followed later by a
			// trailing ;@, e.g. "dd/mm/yyyy;@"; only these custom ids are treated as dates below.
			var dateStyleIds = new HashSet<uint>();

			if (stylesSheet.NumberingFormats != null)
			{
				foreach (var item in stylesSheet.NumberingFormats)
				{
					var nf = (NumberingFormat)item;

					if (Regex.IsMatch(nf.FormatCode.Value, @"d.*;@$"))
					{
						dateStyleIds.Add(nf.NumberFormatId.Value);
					}
				}
			}

			var cellFormats = stylesSheet.CellFormats;

			uint index = 0;

			// Each cellXfs entry becomes a style keyed by its zero-based position as text ("0",
			// "1", ...), which is the value a cell's style index is matched against in
			// parseNumericValue.
			foreach (var item in cellFormats)
			{
				var cellFormat = (CellFormat)item;
				// -1 means the entry has no number format id; the switch is then skipped and the
				// style keeps the NumberFormat a new CellStyle starts with.
				var numberFormatId = -1;

				var style = new CellStyle();

				if (cellFormat.NumberFormatId != null)
				{
					numberFormatId = (int)cellFormat.NumberFormatId.Value;


					// Built-in ids: 10 is percent, 14 to 22 are dates and times. Custom formats
					// start at 164.
					switch (numberFormatId)
					{
						case 10:
							style.NumberFormat = CellStyle.NumberFormats.Percent;
							break;

						case 14: case 15: case 16: case 17: case 18: case 19: case 20: case 21: case 22:
							{
								style.NumberFormat = CellStyle.NumberFormats.Date;
								break;
							}

						default:
							if (numberFormatId >= 164 && dateStyleIds.Contains((uint)numberFormatId))
							{
								style.NumberFormat = CellStyle.NumberFormats.Date;
							}
							else
							{
								style.NumberFormat = CellStyle.NumberFormats.Default;
							}
							break;

					}


				}

				wb.AddStyle(index.ToString(), style);

				index++;
			}


		}


		/// <summary>
		/// The key is the element's position in the table, matching the numbers stored in
		/// shared-string cells; InnerText joins the text of every run of a rich-text entry.
		/// </summary>
		private static Dictionary<uint, string> loadSharedStrings(SharedStringTable sharedStringTable)
		{
			uint index = 0;

			var dic = new Dictionary<uint, string>();

			foreach (var item in sharedStringTable.ChildElements)
			{
				dic.Add(index, item.InnerText);

				index++;
			}

			return dic;
		}

		static CellAddress parseReference(string reference)
		{
			// Strips absolute-reference markers, so "$B$3" becomes B3: row 3, column 2.
			return new CellAddress(reference.Replace("$", string.Empty));
		}

		private static void loadNamedRanges(DefinedNames definedNames, Worksheet ws)
		{
			if (definedNames != null)
			{
				foreach (DefinedName name in definedNames)
				{
					var value = name.Text;

					// A value shaped like a function call, e.g. OFFSET(...), is stored as a
					// formula named range on the current worksheet without any sheet-name check.
					if (Regex.IsMatch(value, @"^.+\(.*\)$"))
					{
						ws.AddNamedRange(name.Name.Value, value);
						continue;
					}

					// Comma-separated entries make multi-area names; each matching entry is passed
					// to AddNamedRange under the same name.
					var addresses = value.Split(',');

					foreach (var address in addresses)
					{
                        // An entry with no sheet prefix, such as a constant, is on no sheet and
                        // is skipped.
                        var pos = address.IndexOf('!');
                        if (pos < 0) continue;
						// Quotes and a literal [1] are removed before comparing with ws.Name, e.g.
						// 'My Sheet'!A1 gives My Sheet.
						var sheetName = address.Substring(0, pos).Replace("'", string.Empty).Replace("[1]", string.Empty);

						if (sheetName != ws.Name) continue;

						var range = address.Substring(pos + 1);

						var parts = range.Split(':');

                        // A single reference becomes a one-cell range; A1:C4 passes rows 1 to 4
                        // and columns 1 to 3.
                        if (parts.Length == 1)
                        {
                            var ad = parseReference(parts[0]);
                            ws.AddNamedRange(name.Name.Value, ad.Row, ad.Col);
                        }
                        else
                        {
                            var ad1 = parseReference(parts[0]);

                            var ad2 = parseReference(parts[1]);

                            ws.AddNamedRange(name.Name.Value, ad1.Row, ad1.Col, ad2.Row, ad2.Col);
                        }

					}
				}
			}
		}

		static double parseNumber(string strValue)
		{
			try
			{
				// XmlConvert parses culture-invariantly with a dot as decimal separator; any text
				// it rejects yields 0 instead of an exception.
				return XmlConvert.ToDouble(strValue);
			}
			catch { return 0; }
		}

		/// <summary>
		/// The cell's data type picks the decoding: SharedString looks up the map by the stored
		/// index, Number or no type goes through parseNumericValue so styled numbers can become
		/// dates.
		/// </summary>
		private static CellData getCellValue(SsCell cell, Dictionary<string, CellStyle> stylesDic, Dictionary<uint, string> sharedStringDic)
		{
			// A cell without a cached value yields its inline text, else a formula if present,
			// otherwise null.
			if (cell.CellValue == null)
			{
				if (cell.InlineString != null)
				{
					// Inline strings are tagged as non-shared.
					return new CellDataString(cell.InlineString.InnerText, false);
				}

				if (cell.CellFormula != null)
				{
					var formulaType = CellDataFormula.FormulaTypes.Normal;

					if (cell.CellFormula.FormulaType != null && cell.CellFormula.FormulaType == CellFormulaValues.Array)
					{
						formulaType = CellDataFormula.FormulaTypes.Array;
					}

					return new CellDataFormula(cell.CellFormula.InnerText, formulaType);
				}

				return null;
			}


			var value = cell.CellValue.Text;

			if (cell.DataType != null)
			{
				switch (cell.DataType.Value)
				{
					case CellValues.SharedString:
						// An index that is absent from the map throws KeyNotFoundException.
						return new CellDataString(sharedStringDic[uint.Parse(value)]);

					case CellValues.Number:
						return parseNumericValue(cell, stylesDic, value);

					// Other types, such as formula-string, boolean or error, keep their raw
					// text as a non-shared string.
					default:
                        return new CellDataString(value, false);
				}
			}
			else
			{
				return parseNumericValue(cell, stylesDic, value);
			}
		}

		/// <summary>
		/// Only a style whose NumberFormat is Date turns the serial number into a DateTime through
		/// DateTime.FromOADate, whose fraction is the time of day. Percent, other formats and
		/// missing or unknown styles keep the plain double, e.g. 0.25 stays 0.25.
		/// </summary>
		private static CellData parseNumericValue(SsCell cell, Dictionary<string, CellStyle> stylesDic, string strValue)
		{
			var dblValue = parseNumber(strValue);

			CellStyle style = null;

			if (cell.StyleIndex != null)
			{
				if (stylesDic.TryGetValue(cell.StyleIndex.Value.ToString(), out style))
				{
					switch (style.NumberFormat)
					{
						case CellStyle.NumberFormats.Date:
							return new CellDataDate(DateTime.FromOADate(dblValue));

						case CellStyle.NumberFormats.Percent:
							break;
					}
				}
			}


			return new CellDataNumeric(dblValue);
		}

		#endregion
	}
}
