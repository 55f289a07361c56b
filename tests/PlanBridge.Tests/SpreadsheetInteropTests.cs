using System;
using System.IO;
using System.Linq;
using System.Xml;
using Galnevik.SpreadsheetInterop;
using Xunit;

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
}
