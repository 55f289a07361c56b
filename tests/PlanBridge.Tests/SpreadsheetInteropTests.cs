/*
 * Round-trips workbooks through OXMLWriter and OXMLReader: values, styles, named ranges and custom
 * XML parts. Some tests save a workbook and then edit the package directly with the Open XML SDK.
 * This builds inputs the writer itself does not produce: a built-in date-time format, an inline
 * string, a defined name without a sheet, a missing shared string table and a short calculation
 * chain. The reader, or a later save with the replace flag, must then handle them. Every file is a
 * new GUID-named .xlsx in the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using Galnevik.SpreadsheetInterop;
using Xunit;
using Ss = DocumentFormat.OpenXml.Spreadsheet;

public class SpreadsheetInteropTests
{
	[Fact]
	public void WrittenWorkbookReadsBackWithValuesStylesRangesAndCustomXml()
	{
		var wb = new Workbook("Tasks");
		wb.AddStyle("date", new CellStyle { NumberFormat = CellStyle.NumberFormats.Date });
		wb.AddStyle("pct", new CellStyle { NumberFormat = CellStyle.NumberFormats.Percent });
		Worksheet ws = wb.SingleWorksheet;
		ws.SetCellValue(1, 1, "Задача");
		ws.SetCellValue(1, 2, 12.5);
		ws.SetCellValue(1, 3, new DateTime(2026, 3, 2));
		ws.SetCellStyle(1, 3, "date");
		ws.SetCellValue(1, 4, 0.25);
		ws.SetCellStyle(1, 4, "pct");
		// The range spans row 1 from column 1 to column 4, so the reader must return four cell
		// addresses.
		ws.AddNamedRange("Values", 1, 1, 1, 4);
		var xml = new XmlDocument();
		xml.LoadXml("<doc id=\"42\"/>");
		wb.CustomXmlDocs.Add(xml);
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

		OXMLWriter.SaveWorkbook(wb, path);
		Workbook read = OXMLReader.LoadWorkbook(path);

		Worksheet rs = read.Worksheets["Tasks"];
		Assert.Equal("Задача", ((CellDataString)rs.GetCellValue(1, 1)).Value);
		Assert.Equal(12.5, ((CellDataNumeric)rs.GetCellValue(1, 2)).Value);
		Assert.Equal(new DateTime(2026, 3, 2), ((CellDataDate)rs.GetCellValue(1, 3)).Value);
		Assert.Equal(4, rs.NamedRanges["Values"].Cells.Cast<CellAddress>().Count());
		Assert.Equal("42", read.CustomXmlDocs.Single().DocumentElement.GetAttribute("id"));
	}

	[Fact]
	public void ReaderTakesLowerCaseAddressesInlineTextBuiltInDateTimeFormatsAndNamesWithoutSheet()
	{
		// Lower-case letters are accepted: "ab" is column 26 + 2 = 28.
		Assert.Equal(28u, new CellAddress("ab3").Col);
		var wb = new Workbook("S");
		wb.AddStyle("date", new CellStyle { NumberFormat = CellStyle.NumberFormats.Date });
		wb.SingleWorksheet.SetCellValue(1, 1, new DateTime(2026, 3, 2, 8, 30, 0));
		wb.SingleWorksheet.SetCellStyle(1, 1, "date");
		wb.SingleWorksheet.AddNamedRange("First", 1, 1);
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
		OXMLWriter.SaveWorkbook(wb, path);
		using (var doc = SpreadsheetDocument.Open(path, true))
		{
			var wbPart = doc.WorkbookPart;
			// Swaps the written date style for built-in number format 22. The reader must still
			// return a CellDataDate that keeps the 08:30 time.
			wbPart.WorkbookStylesPart.Stylesheet.CellFormats.Elements<Ss.CellFormat>().Last().NumberFormatId = 22;
			// B1 is added as an inline string rather than a shared-string reference.
			wbPart.WorksheetParts.Single().Worksheet.Descendants<Ss.Row>().Single().Append(
				new Ss.Cell(new Ss.InlineString(new Ss.Text("Inline"))) { CellReference = "B1", DataType = Ss.CellValues.InlineString });
			// A defined name whose text is a plain value rather than a sheet reference. Loading
			// must not fail on it.
			wbPart.Workbook.DefinedNames.Append(new Ss.DefinedName("0.5") { Name = "Rate" });
		}

		Worksheet rs = OXMLReader.LoadWorkbook(path).Worksheets["S"];

		Assert.Equal(new DateTime(2026, 3, 2, 8, 30, 0), ((CellDataDate)rs.GetCellValue(1, 1)).Value);
		Assert.Equal("Inline", ((CellDataString)rs.GetCellValue(1, 2)).Value);
		Assert.Single(rs.NamedRanges["First"].Cells.Cast<CellAddress>());
	}

	[Fact]
	public void BorderOnStyledCellIsKeptInItsOwnStyle()
	{
		var wb = new Workbook("S");
		wb.AddStyle("pct", new CellStyle { NumberFormat = CellStyle.NumberFormats.Percent });
		wb.SingleWorksheet.SetCellStyle(1, 1, "pct");

		// Adding a border to a styled cell gives the cell a new style, so the shared "pct" style
		// stays borderless.
		wb.SingleWorksheet.AddCellBorder(1, 1, CellStyle.Borders.TopSolidWhite);

		Assert.Equal(CellStyle.Borders.TopSolidWhite, wb.Styles[wb.SingleWorksheet.GetCell(1, 1).Content.StyleId].Border);
		Assert.Equal(CellStyle.Borders.None, wb.Styles["pct"].Border);
	}

	[Fact]
	public void ReplacingSheetsCopesWithNoStringTableNoNamesShortCalcChainAndRepeatedStrings()
	{
		var wb = new Workbook("S");
		wb.SingleWorksheet.SetCellValue(1, 1, 1.0);
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
		OXMLWriter.SaveWorkbook(wb, path);
		using (var doc = SpreadsheetDocument.Open(path, true))
		{
			var wbPart = doc.WorkbookPart;
			// Removes the shared string table and the defined names, then adds a calculation chain
			// whose second entry has no SheetId.
			wbPart.DeletePart(wbPart.SharedStringTablePart);
			wbPart.Workbook.DefinedNames.Remove();
			wbPart.AddNewPart<CalculationChainPart>().CalculationChain = new Ss.CalculationChain(
				new Ss.CalculationCell { CellReference = "A1", SheetId = 1 }, new Ss.CalculationCell { CellReference = "B1" });
		}
		wb = new Workbook("S");
		wb.SingleWorksheet.SetCellValue(1, 1, "Done");
		wb.SingleWorksheet.AddNamedRange("First", 1, 1);

		// The true argument replaces the sheets in the existing file. This save must drop the
		// stale calculation chain.
		OXMLWriter.SaveWorkbook(wb, path, true);
		using (var doc = SpreadsheetDocument.Open(path, true))
		{
			Assert.Null(doc.WorkbookPart.CalculationChainPart);
			// Appends a second "Done" as a rich-text run, so the next save meets a repeated string
			// in the shared table.
			doc.WorkbookPart.SharedStringTablePart.SharedStringTable.Append(
				new Ss.SharedStringItem(new Ss.Run(new Ss.Text("Done"))));
		}
		wb = new Workbook("S");
		wb.SingleWorksheet.SetCellValue(1, 1, "Done");
		wb.SingleWorksheet.SetCellValue(1, 2, "New");
		OXMLWriter.SaveWorkbook(wb, path, true);

		Worksheet rs = OXMLReader.LoadWorkbook(path).Worksheets["S"];
		Assert.Equal("Done", ((CellDataString)rs.GetCellValue(1, 1)).Value);
		Assert.Equal("New", ((CellDataString)rs.GetCellValue(1, 2)).Value);
		Assert.Single(rs.NamedRanges["First"].Cells.Cast<CellAddress>());
	}
}
