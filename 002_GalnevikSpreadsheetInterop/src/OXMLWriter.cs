/*
 * Writes an in-memory workbook model to an .xlsx package with the Open XML SDK, either as a new
 * file or by rebuilding sheets of the same name inside an existing file. SaveWorkbook picks the
 * mode and builds the styles before any sheet, because addStylesPart returns the map from style
 * keys to cell-format indices that addWorksheetData uses for StyleIndex. One shared-string
 * dictionary and one DefinedNames element are handed through addWorksheet to every sheet, so text
 * repeated anywhere in the workbook is stored once and every named range lands in the
 * workbook-level list. Each sheet is fully built before its Sheet entry is added, linking it to
 * the new part.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;

namespace Galnevik.SpreadsheetInterop
{
	/// <summary>
	/// Has only static methods and no fields; everything a save needs travels as parameters.
	/// </summary>
	public class OXMLWriter
	{
		#region Public methods

		/// <summary>
		/// Saves the specified workbook to a spreadsheet file.
		/// </summary>
		/// <param name="wb">The workbook that will be saved to the spreadsheet file.</param>
		/// <param name="filename">Name of the file to save the data.</param>
		/// <param name="replaceExistingSheetsOnly">If true, it will keep the files on the worksheets and replace the values with the new ones. The same style will be applied as it is at the moment of insert data.</param>
		public static void SaveWorkbook(Workbook wb, string filename, bool replaceExistingSheetsOnly = false)
		{

			// Replace mode quietly becomes create mode when the file does not exist yet;
			// SpreadsheetDocument.Create overwrites a file that is already there.
			replaceExistingSheetsOnly = replaceExistingSheetsOnly && File.Exists(filename);

			// Disposing the document at the end of this using block saves and closes the package.
			using (SpreadsheetDocument document =
			   replaceExistingSheetsOnly ? SpreadsheetDocument.Open(filename, true) : SpreadsheetDocument.Create(filename, SpreadsheetDocumentType.Workbook))
			{
				if (replaceExistingSheetsOnly)
				{
					var workbookPart = document.WorkbookPart;

					// In an existing file the default font, fills, borders and formats are
					// appended after the entries already in the stylesheet, and the returned
					// indices count those entries.
					var stylesDic = addStylesPart(wb.Styles, workbookPart);

					// addWorksheet reads this table through the part, so a file without one gets
					// an empty table here.
					if (workbookPart.SharedStringTablePart == null)
					{
						workbookPart.AddNewPart<SharedStringTablePart>().SharedStringTable = new SharedStringTable();
					}

					// The same dictionary is then shared by every sheet, so text already in the
					// file is reused rather than added again.
					uint sharedStringCount = 0;
					Dictionary<string, uint> sharedStringDic = new Dictionary<string, uint>();
					// Seeds the lookup with the existing table so that reused text gets its
					// current index (the first, where the same text is there twice) and new items
					// are numbered after the last one; the position in the table is the index cells
					// refer to.
					foreach (OpenXmlElement item in workbookPart.SharedStringTablePart.SharedStringTable.ChildElements)
					{
						if (!sharedStringDic.ContainsKey(item.InnerText))
							sharedStringDic.Add(item.InnerText, sharedStringCount);
						sharedStringCount++;
					}

					// addWorksheet appends Sheet entries here, so the container has to exist.
					if (workbookPart.Workbook.Sheets == null)
					{
						workbookPart.Workbook.AppendChild(new Sheets());
					}

					// The property setter puts the element where the schema expects it.
					if (workbookPart.Workbook.DefinedNames == null)
					{
						workbookPart.Workbook.DefinedNames = new DefinedNames();
					}

					var workbookSheets = workbookPart.Workbook.Sheets;

					foreach (var ws in wb.Worksheets)
					{
						// Sheets are matched by exact name; an unmatched worksheet gets the
						// highest existing id plus one, e.g. ids 1, 2 and 5 give 6.
						var sheet = workbookSheets.Elements<Sheet>().FirstOrDefault(s => s.Name == ws.Name);
						uint sheetId;
						if (sheet == null)
							sheetId = workbookSheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
						else
						{
							// A matched sheet keeps its id, which the calculation-chain filter
							// below compares against; its old part is deleted, so none of the old
							// cells carry over to the rebuilt sheet.
							sheetId = sheet.SheetId.Value;
							var oldWsPart = workbookPart.GetPartById(sheet.Id.Value) as WorksheetPart;
							workbookPart.DeletePart(oldWsPart);

							if (workbookPart.CalculationChainPart != null)
							{
								List<CalculationCell> cellsToDelete = new List<CalculationCell>();
								// Starting at 0 means entries before the first one carrying a
								// sheet id are never matched, since sheet ids are positive.
								int chainSheetId = 0;
								foreach (CalculationCell cc in workbookPart.CalculationChainPart.CalculationChain.Elements<CalculationCell>())
								{
									// An entry without a sheet id is on the sheet of the entry before it.
									if (cc.SheetId != null)
										chainSheetId = cc.SheetId.Value;
									if (chainSheetId == sheetId)
										cellsToDelete.Add(cc);
								}
								foreach (var c in cellsToDelete)
								{
									c.Remove();
								}
								// A chain left with no entries is removed as a whole part rather
								// than kept empty.
								if (workbookPart.CalculationChainPart.CalculationChain.Elements().Count() == 0)
								{
									workbookPart.DeletePart(workbookPart.CalculationChainPart);
								}
							}

							// addWorksheet appends a fresh Sheet entry, so a replaced sheet moves
							// to the end of the tab order.
							sheet.Remove();
						}

						// Names the worksheet is about to write are removed first, so a rewrite
						// leaves one definition per name; they are collected before removal
						// because removing while enumerating Elements would disturb the loop.
						var namesToDelete = new List<DefinedName>();
						foreach (DefinedName name in workbookPart.Workbook.DefinedNames.Elements<DefinedName>())
						{
							if (ws.NamedRanges.Contains(name.Name))
								namesToDelete.Add(name);
						}
						foreach (var name in namesToDelete)
						{
							name.Remove();
						}

						addWorksheet(workbookPart, stylesDic, workbookPart.SharedStringTablePart, workbookSheets, workbookPart.Workbook.DefinedNames, sheetId, sharedStringDic, ws);

					}
				}
				else
				{
					#region Workbook INFO

					var workbookPart = document.AddWorkbookPart();

					// Custom XML parts are written only when creating a file; replace mode leaves
					// existing ones as they are.
					foreach (var xmlDoc in wb.CustomXmlDocs)
					{
						var part = workbookPart.AddCustomXmlPart(CustomXmlPartType.CustomXml);
						using (var s = part.GetStream())
							xmlDoc.Save(s);
					}

					workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();

					// A single default workbook view is enough for the file to open with a window.
					workbookPart.Workbook.Append(
						new BookViews(
							new WorkbookView()
						)
					);

					#endregion Workbook INFO

					// Styles come first because the returned map is needed for every cell's
					// StyleIndex.
					var stylesDic = addStylesPart(wb.Styles, workbookPart);

					var sharedStringPart = workbookPart.AddNewPart<SharedStringTablePart>();
					sharedStringPart.SharedStringTable = new SharedStringTable();

					// Sheets is appended before DefinedNames to keep the element order the
					// workbook schema requires.
					var sheets = workbookPart.Workbook.AppendChild(new Sheets());

					var definedNames = new DefinedNames();
					workbookPart.Workbook.Append(definedNames);

					// Ids run 1, 2, 3 in the order of wb.Worksheets.
					uint sheetId = 0;
					Dictionary<string, uint> sharedStringDic = new Dictionary<string, uint>();
					foreach (var ws in wb.Worksheets)
					{
						sheetId++;
						addWorksheet(workbookPart, stylesDic, sharedStringPart, sheets, definedNames, sheetId, sharedStringDic, ws);
					}

				}

			}
		}

		#endregion // Public methods


		#region Private methods

		/// <summary>
		/// Builds one worksheet part and registers it; elements are appended in the order the
		/// worksheet schema requires (properties, views, columns, data, protection, filter,
		/// validations), so any new element must be placed at its schema position.
		/// </summary>
		static void addWorksheet(WorkbookPart workbookPart, Dictionary<string, uint> stylesDic, SharedStringTablePart sharedStringPart, Sheets sheets, DefinedNames definedNames, uint sheetId, Dictionary<string, uint> sharedStringDic, Worksheet ws)
		{
			var wsPart = workbookPart.AddNewPart<WorksheetPart>();
			var targetWS = new DocumentFormat.OpenXml.Spreadsheet.Worksheet();
			wsPart.Worksheet = targetWS;

			// Outline groups show their summary row above and summary column to the left of the
			// detail.
			var sheetProperties = new OutlineProperties
			{
				SummaryBelow = false,
				SummaryRight = false
			};
			targetWS.SheetProperties = new SheetProperties(sheetProperties);


			// Both pane values are needed; each is the first scrolling row or column, so PaneTop 2
			// and PaneLeft 3 freeze one row and two columns, with the top-left scrolling cell at
			// column 3, row 2.
			if (ws.PaneTop != null && ws.PaneLeft != null)
			{
				var sheetView = new SheetView() { WorkbookViewId = 0 };
				targetWS.Append(new SheetViews(sheetView));
				sheetView.Append(new Pane()
				{
					HorizontalSplit = (double)(ws.PaneLeft - 1),
					VerticalSplit = (double)(ws.PaneTop - 1),
					TopLeftCell = CellAddress.GetColumnName(ws.PaneLeft.Value) + ws.PaneTop.ToString(),
					ActivePane = PaneValues.BottomRight,
					State = PaneStateValues.Frozen
				});
			}
			// The cols element is written only when there is at least one column definition.
			if (ws.Columns.Count > 0)
			{
				var cols = new Columns();
				targetWS.Append(cols);
				addWorksheetColumns(ws.Columns, cols);
			}

			//Add Sheet Data
			var sheetData = new SheetData();
			targetWS.Append(sheetData);
			addWorksheetData(ws, stylesDic, sheetData, sharedStringPart.SharedStringTable, sharedStringDic);

			//Protection
			var sheetProtection = new SheetProtection();
			targetWS.Append(sheetProtection);
			if (ws.IsProtected)
			{
				sheetProtection.Sheet = true;
				sheetProtection.Objects = true;
				sheetProtection.Scenarios = true;
			}
			else
				sheetProtection.Sheet = false;

			var autoFilter = ws.AutoFilterReference;
			if (autoFilter != null)
			{
				// The range is written as first cell, colon, last cell, each a column name
				// followed by a row number, e.g. A1:D20.
				var autoFilterElement = new AutoFilter()
				{
					Reference = string.Format("{0}{1}:{2}{3}", CellAddress.GetColumnName(autoFilter.Col1), autoFilter.Row1,
						CellAddress.GetColumnName(autoFilter.Col2), autoFilter.Row2)
				};
				targetWS.Append(autoFilterElement);
			}

			// The element is left out when there are no validations.
			if (ws.DataValidations.Count > 0)
			{
				var dataValidations = new DocumentFormat.OpenXml.Spreadsheet.DataValidations();
				targetWS.Append(dataValidations);
				addDataValidations(ws.DataValidations, dataValidations);
			}

			// Add named ranges
			addNamedRangesCol(ws.NamedRanges, definedNames);

			// The relationship id ties the Sheet entry to the part created above; appending puts
			// the sheet after all existing tabs.
			var sheet = new Sheet() { Id = workbookPart.GetIdOfPart(wsPart), SheetId = sheetId, Name = ws.Name };
			sheets.Append(sheet);
		}

		/// <summary>
		/// Converts a hex color code to the Excel specific string value (including alpha value).
		/// </summary>
		/// <param name="color">the color code.</param>
		/// <returns></returns>
		private static string convertColor(string color)
		{
			// Adds an opaque alpha byte and drops the '#', so "#666666" becomes "FF666666".
			return "FF" + color.Replace("#", string.Empty);
		}

		/// <summary>
		/// Adds <see cref="WorkbookStylesPart"/> to the <see cref="WorkbookPart"/> based on the given <paramref name="sourceStyles">list of styles</paramref>.
		/// </summary>
		/// <param name="sourceStyles">The Excel-file specific styles.</param>
		/// <returns>The list of style identifiers with index numbers that will be stored within the <see cref="CellFormats"/>.</returns>
		static Dictionary<string, uint> addStylesPart(Dictionary<string, CellStyle> sourceStyles, WorkbookPart workbookPart)
		{
			WorkbookStylesPart workbookStylesPart;
			// An existing styles part and stylesheet are reused and added to instead of replaced.
			if (workbookPart.WorkbookStylesPart == null)
				workbookStylesPart = workbookPart.AddNewPart<WorkbookStylesPart>();
			else
				workbookStylesPart = workbookPart.WorkbookStylesPart;

			Stylesheet stylesheet;

			if (workbookStylesPart.Stylesheet == null)
			{
				stylesheet = new Stylesheet();
				workbookStylesPart.Stylesheet = stylesheet;
			}
			else
				stylesheet = workbookStylesPart.Stylesheet;
			
			if (stylesheet.Fonts == null)
				stylesheet.Append(new Fonts());
			var fonts = stylesheet.Fonts;
			// This font is appended on every call and is index 0 only in a stylesheet that had no
			// fonts; formats without a FontId use index 0.
			fonts.Append(
				new DocumentFormat.OpenXml.Spreadsheet.Font(
					new FontSize() { Val = 11 }, new FontName() { Val = "Calibri" }
				)
			);

			if (stylesheet.Fills == null)
				stylesheet.Append(
					new Fills()
				);
			var fills = stylesheet.Fills;
			// In a new stylesheet these two fills occupy indices 0 and 1, the slots Excel reserves
			// for none and gray125.
			fills.Append(new Fill(
				new PatternFill() { PatternType = PatternValues.None }
			));
			fills.Append(new Fill(
				new PatternFill() { PatternType = PatternValues.Gray125 }
			));

			if (stylesheet.Borders == null)
				stylesheet.Append(
					new Borders()
				);
			var borders = stylesheet.Borders;

			// Indices are zero-based: with no borders before, the empty border lands at 0, and the
			// dashed-gray, top-white and left-right borders get ids 1, 2 and 3.
			ushort borderCount = (ushort)borders.Count();
			borderCount++;
			//  Border 1
			borders.Append(new Border(
				new LeftBorder(),
				new RightBorder(),
				new TopBorder(),
				new BottomBorder(),
				new DiagonalBorder()
			));

			//  Border 2 
			ushort borderDashedGrayId = borderCount++;
			borders.Append(new Border(
				new LeftBorder() { Style = BorderStyleValues.MediumDashed, Color = new Color() { Rgb = convertColor("#666666") } },
				new RightBorder() { Style = BorderStyleValues.MediumDashed, Color = new Color() { Rgb = convertColor("#666666") } },
				new TopBorder() { Style = BorderStyleValues.MediumDashed, Color = new Color() { Rgb = convertColor("#666666") } },
				new BottomBorder() { Style = BorderStyleValues.MediumDashed, Color = new Color() { Rgb = convertColor("#666666") } }
				)
			);

			//  Border 3
			ushort borderTopSolidWhiteId = borderCount++;
			borders.Append(new Border(
				new TopBorder() { Style = BorderStyleValues.Thick, Color = new Color() { Rgb = convertColor("#FFFFFF") } }
				)
			);

			//  Border 4
			ushort borderLeftRightId = borderCount++;
			borders.Append(new Border(
				new LeftBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = convertColor("#FFFFFF") } },
				new RightBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = convertColor("#FFFFFF") } }
				)
			);

			if (stylesheet.CellStyleFormats == null)
				stylesheet.Append(
					new CellStyleFormats()
				);
			var cellStyleFormats = stylesheet.CellStyleFormats;
			cellStyleFormats.Append(new CellFormat()
			{
				NumberFormatId = 0,
				FontId = 0,
				FillId = 0,
				BorderId = 0
			});

			if (stylesheet.CellFormats == null)
				stylesheet.Append(new CellFormats());
			var cellFormats = stylesheet.CellFormats;

			// empty one for index 0
			cellFormats.Append(new CellFormat() { FormatId = 0, NumberFormatId = 0 });
			
			var styleIdDic = new Dictionary<string, uint>();

			// Counted after the defaults are appended, so each equals the index of the next
			// appended item; in a new stylesheet fills start at 2, fonts at 1 and cell formats at
			// 1.
			uint fillCount = (uint)fills.ChildElements.Count;
			uint fontCount = (uint)fonts.ChildElements.Count;
			uint cellFormatCount = (uint)cellFormats.ChildElements.Count; 
			
			foreach (var stylePair in sourceStyles)
			{
				var newStyle = new CellFormat();

				var s = stylePair.Value;

				// #numberformat
				if (s.NumberFormat != CellStyle.NumberFormats.Default)
				{
					newStyle.ApplyNumberFormat = true;
					// Any other non-default format sets ApplyNumberFormat but leaves
					// NumberFormatId unset.
					switch (s.NumberFormat)
					{
						case CellStyle.NumberFormats.Percent:
							newStyle.NumberFormatId = 10; // Percent 0.00%
							break;
						case CellStyle.NumberFormats.Date:
							newStyle.NumberFormatId = 14; // MM.DD.YYYY
							break;
						case CellStyle.NumberFormats.TwoDecimalPlaces:
							newStyle.NumberFormatId = 2; // 0.00
							break;
						case CellStyle.NumberFormats.Integer:
							newStyle.NumberFormatId = 1; // 0
							break;
						case CellStyle.NumberFormats.Integer_Percent:
							newStyle.NumberFormatId = 9; // 0%
							break;
					}
				}

				// #background.color

				if (s.BackgroundColor != string.Empty)
				{
					// Each style with a background appends its own fill, even when another style
					// uses the same color.
					PatternFill patternFill = new PatternFill() { PatternType = PatternValues.Solid };
					patternFill.Append(new ForegroundColor() { Rgb = convertColor(s.BackgroundColor) });

					fills.Append(new Fill() { PatternFill = patternFill });

					newStyle.FillId = fillCount++;
				}
				// Styles with any other border value keep border index 0.
				if (s.Border == CellStyle.Borders.DashedGray)
				{
					newStyle.ApplyBorder = true;
					newStyle.BorderId = borderDashedGrayId;
				}
				else if (s.Border == CellStyle.Borders.TopSolidWhite)
				{
					newStyle.ApplyBorder = true;
					newStyle.BorderId = borderTopSolidWhiteId;
				}
				else if (s.Border == CellStyle.Borders.LeftRightBorder)
				{
					newStyle.ApplyBorder = true;
					newStyle.BorderId = borderLeftRightId;
				}
					

				// #font
				if (s.Font != null)
				{
					var sfont = s.Font;
					// Each style with a font appends a new font entry; a size of zero or less
					// leaves the font without a size.
					DocumentFormat.OpenXml.Spreadsheet.Font font = new DocumentFormat.OpenXml.Spreadsheet.Font(
						new Bold() { Val = sfont.Bold });

					if (sfont.Color != string.Empty)
						font.Color = new Color() { Rgb = convertColor(sfont.Color) };

					if (sfont.Size > 0)
						font.FontSize = new FontSize() { Val = (double)sfont.Size };

					font.Italic = new Italic() { Val = sfont.Italic };

					fonts.Append(font);

					newStyle.FontId = fontCount++;
				}

				// #alignment
				if (s.Alignment != null)
				{
					var salignment = s.Alignment;
					var alignment = new DocumentFormat.OpenXml.Spreadsheet.Alignment();
					// Only Justify is mapped; other horizontal values leave the alignment without
					// a horizontal setting.
					switch (salignment.Horizontal)
					{
						case Alignment.HorizontalAlignment.Justify:
							alignment.Horizontal = HorizontalAlignmentValues.Justify;
							break;
					}
					// Wrapping is written only when requested; otherwise the attribute is left
					// out.
					if (salignment.WrapText != false)
						alignment.WrapText = salignment.WrapText;

					newStyle.Alignment = alignment;
					newStyle.ApplyAlignment = true;
				}

				// #lock
				if (s.Locked == false)
				{
					newStyle.Protection = new Protection() { Locked = false };
				}

				// A format's position in cellFormats is its StyleIndex, so this append and the
				// counter below must stay in step.
				cellFormats.Append(newStyle);

				// Add key in dictionary.
				styleIdDic.Add(stylePair.Key, cellFormatCount++);
			}

			return styleIdDic;
		}

		/// <summary>
		/// Copies each column range as is; outlined columns are also marked collapsed.
		/// </summary>
		static void addWorksheetColumns(WorksheetColumns srcCols, Columns cols)
		{
			foreach (var col in srcCols)
			{
				var c = new DocumentFormat.OpenXml.Spreadsheet.Column();
				c.Min = col.Min;
				c.Max = col.Max;
				c.Width = col.Width;

				if (col.OutlineLevel > 0)
				{
					c.OutlineLevel = col.OutlineLevel;
					c.Collapsed = true;
				}

				c.Hidden = col.Hidden;
				cols.Append(c);
			}
		}

		private static void addWorksheetData(Worksheet sourceWS,
											 Dictionary<string, uint> stylesDic,
											 SheetData sheetData,
											 SharedStringTable sharedStringTable,
											 Dictionary<string, uint> sharedStringDic)
		{
			DocumentFormat.OpenXml.Spreadsheet.Cell c;
			foreach (Cell cell in sourceWS.Cells)
			{
				// Row details come from the sheet's Rows, looked up by the cell's row, and become
				// the Row element if the row is new.
				c = insertCellInWorksheet(CellAddress.GetColumnName(cell.Col), sourceWS.Rows[cell.Row], sheetData);

				// A missing or unknown style key leaves the cell on format 0.
				if (cell.Content.StyleId != string.Empty && stylesDic.ContainsKey(cell.Content.StyleId))
					c.StyleIndex = stylesDic[cell.Content.StyleId];

				var cellValue = cell.Content.Value;

				// A cell with no value is still written, so its style shows.
				if (cellValue != null)
				{
					switch (cellValue.Type)
					{
						case CellData.Types.SharedString:
							uint id = insertSharedStringItem(((CellDataString)cellValue).Value, sharedStringTable, sharedStringDic);
							// The cell stores the string's index in the shared table, not the
							// text.
							c.CellValue = new CellValue(id.ToString());
							c.DataType = new EnumValue<CellValues>(CellValues.SharedString);
							break;
						case CellData.Types.String:
							// Space preservation keeps leading and trailing blanks in the inline
							// string.
							c.CellValue = new CellValue(((CellDataString)cellValue).Value) { Space = SpaceProcessingModeValues.Preserve };
							c.DataType = new EnumValue<CellValues>(CellValues.String);
							break;
						case CellData.Types.Number:
							// XmlConvert gives culture-invariant text, so the decimal separator is
							// a dot whatever the machine's culture.
							c.CellValue = new CellValue(
													XmlConvert.ToString(((CellDataNumeric)cellValue).Value));
							c.DataType = new EnumValue<CellValues>(CellValues.Number);
							break;
						case CellData.Types.Date:
							c.DataType = new EnumValue<CellValues>(CellValues.Number);
							// Dates are stored as OLE serial numbers, days with the time of day as
							// a fraction (noon adds 0.5); they show as dates only through a date
							// number format.
							c.CellValue = new CellValue(XmlConvert.ToString(((CellDataDate)cellValue).Value.ToOADate()));
							break;
						case CellData.Types.Formula:
							c.DataType = new EnumValue<CellValues>(CellValues.Number);
							var valueFormula = (CellDataFormula)cellValue;
							// Only the formula text is written, with no cached result.
							c.CellFormula = new CellFormula(valueFormula.Value);
							switch (valueFormula.FormulaType)
							{
								case CellDataFormula.FormulaTypes.Normal:
									break;
								case CellDataFormula.FormulaTypes.Array:
									c.CellFormula.FormulaType = new EnumValue<CellFormulaValues>(CellFormulaValues.Array);
									c.CellFormula.AlwaysCalculateArray = true;
									c.CellFormula.CalculateCell = true;
									// The array formula's range is the cell itself, so it spans
									// one cell.
									c.CellFormula.Reference = c.CellReference;
									break;
							}
							break;
					}

				}

			}
		}

		/// <summary>
		/// Returns the cell for a column and row, creating the row and cell if missing; both
		/// lookups scan linearly, so the work grows with the number of rows and cells.
		/// </summary>
		private static DocumentFormat.OpenXml.Spreadsheet.Cell insertCellInWorksheet(string columnName, Row sourceRow, SheetData sheetData)
		{
			DocumentFormat.OpenXml.Spreadsheet.Row row;
			if (sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => r.RowIndex == sourceRow.Index).Count() != 0)
			{
				row = sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => r.RowIndex == sourceRow.Index).First();
			}
			else
			{
				// Insert a new row.
				row = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = sourceRow.Index, OutlineLevel = sourceRow.OutlineLevel, Hidden = sourceRow.Hidden };

				if (sourceRow.OutlineLevel > 0)
				{
					// Outline levels are capped at 7, the deepest Excel supports; e.g. level 9 is
					// written as 7, and any outlined row is collapsed.
					if (sourceRow.OutlineLevel > 7)
						row.OutlineLevel = (byte)7;
					row.Collapsed = true;
				}
				sheetData.Append(row);
			}
			string cellReference = columnName + sourceRow.Index.ToString();

			if (row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Where(c => c.CellReference.Value == cellReference).Count() > 0)
			{
				return row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Where(c => c.CellReference.Value == cellReference).First();
			}
			else
			{
				DocumentFormat.OpenXml.Spreadsheet.Cell newCell = new DocumentFormat.OpenXml.Spreadsheet.Cell() { CellReference = cellReference };

				// A null reference element appends the cell at the end of the row, so cell order
				// follows the order cells arrive in.
				row.InsertBefore(newCell, null);
				return newCell;
			}
		}

		/// <summary>
		/// The dictionary is shared by all sheets of a save, so identical text on different sheets
		/// gets one index.
		/// </summary>
		private static uint insertSharedStringItem(string text, SharedStringTable sharedStringTable, Dictionary<string, uint> sharedStringDic)
		{
			// If the string already exists, return its index.
			if (sharedStringDic.ContainsKey(text))
				return sharedStringDic[text];

			// The text does not exist in the part. Create the SharedStringItem.
			sharedStringTable.AppendChild(new SharedStringItem(new Text(text)));

			// The new item's index is its position in the table, which may hold the same text
			// more than once.
			var i = (uint)sharedStringTable.ChildElements.Count - 1;
			// Add the text to the dictionary.
			sharedStringDic.Add(text, i);

			return i;
		}

		/// <summary>
		/// Each named range gets a workbook-wide entry, since no local sheet id is set.
		/// </summary>
		static void addNamedRangesCol(NamedRangeCollection ranges, DefinedNames definedNames)
		{
			foreach (NamedRange nr in ranges)
			{
				var definedNameEntries = new System.Collections.ArrayList();

				foreach (CellRange cr in nr.Parts)
				{
					if (cr.Col1 == cr.Col2 && cr.Row1 == cr.Row2)
					{
						// References are absolute and quoted by sheet name; for sheet Data, a
						// one-cell part at row 5 gives 'Data'!$X$5, with X the column name.
						definedNameEntries.Add("'" + nr.WorksheetName + "'!$" + CellAddress.GetColumnName(cr.Col1) + "$" + cr.Row1.ToString());
					}
					else
					{
						definedNameEntries.Add("'" + nr.WorksheetName + "'!$" + CellAddress.GetColumnName(cr.Col1) + "$" + cr.Row1.ToString() + ":$" + CellAddress.GetColumnName(cr.Col2) + "$" + cr.Row2.ToString());
					}
				}
				// Several parts are joined with commas into one union reference; a range with no
				// parts uses its Formula text instead.
				var definedNameText = string.Join(",", definedNameEntries.ToArray(typeof(string)) as string[]);
				if (string.IsNullOrEmpty(definedNameText))
					definedNameText = nr.Formula;
				DefinedName definedName = new DefinedName() { Name = nr.Name };
				definedName.Text = definedNameText;
				definedNames.Append(definedName);
			}
		}

		/// <summary>
		/// Converts each validation rule and the cells it covers; the element is appended first and
		/// its remaining attributes set afterwards on the same object.
		/// </summary>
		private static void addDataValidations(IEnumerable<DataValidation> srcDataValidations, DocumentFormat.OpenXml.Spreadsheet.DataValidations dataValidations)
		{
			foreach (var dv in srcDataValidations)
			{
				var dataValidation = new DocumentFormat.OpenXml.Spreadsheet.DataValidation();
				dataValidation.AllowBlank = dv.AllowBlank;
				// Empty formulas are left out instead of written as empty elements.
				dataValidation.Formula1 = string.IsNullOrEmpty(dv.Formula1) ? null : new Formula1(dv.Formula1);
				dataValidation.Formula2 = string.IsNullOrEmpty(dv.Formula2) ? null : new Formula2(dv.Formula2);
				dataValidations.Append(dataValidation);
				// Only List is mapped; any other type writes no type attribute.
				if (dv.Type == "List")
					dataValidation.Type = new EnumValue<DataValidationValues>(DataValidationValues.List);
				dataValidation.ShowErrorMessage = dv.ShowErrorMessage;

				// The reference list is created only when there is at least one range, and the
				// loop below fills it.
				if (dv.CellRanges.Any())
					dataValidation.SequenceOfReferences = new ListValue<StringValue>();
				foreach (CellRange cellRange in dv.CellRanges)
				{
					var reference = string.Empty;
					// References here are relative and carry no sheet name, e.g. B2 or B2:B10.
					if (cellRange.Col1 == cellRange.Col2 && cellRange.Row1 == cellRange.Row2)
					{
						reference = CellAddress.GetColumnName(cellRange.Col1) + cellRange.Row1;
					}
					else
					{
						reference = CellAddress.GetColumnName(cellRange.Col1) + cellRange.Row1 + ":" + CellAddress.GetColumnName(cellRange.Col2) + cellRange.Row2;
					}
					dataValidation.SequenceOfReferences.Items.Add(reference);
				}
			}
		}
		#endregion  // Private methods

	}
}
