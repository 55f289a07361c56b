/*
 * Drives the Excel export end to end. ExchangeHost starts the add-in on a small scheduled project.
 * Export answers the ribbon's dialogs in the order they open: schema choice, file name, then the
 * closing message or the handlers a test passes. Read parses a written workbook back into an
 * ExchangeDocument, and Tracked reads the add-in's DocumentTracking.xml. Edit rewrites cells of a
 * workbook in place. The tests cover splitting the export by worker, task filters, cancelling, a
 * missing filter, the task limit of an unregistered copy and deviation output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DocumentFormat.OpenXml.Packaging;
using Galnevik.SpreadsheetInterop;
using ProjectCommunicator;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Schema;
using ProjectCommunicator.Settings;
using Xunit;
using MSP = Microsoft.Office.Interop.MSProject;
using Ss = DocumentFormat.OpenXml.Spreadsheet;

/// <summary>
/// The host with the add-in started and a project from Monday 3 March 2025: "Stage" holding "Dig" (Ivanov, 3 days),
/// "Build" (Petrov, 2 days) and "Paint" (Ivanov, 1 day), one after another; the files go to a folder of the test's own.
/// </summary>
class ExchangeHost
{
	public readonly MSP.Application App = new MSP.Application();
	public readonly ThisAddIn AddIn;
	public readonly MSP.Project Project;
	/// <summary>
	/// Each host gets its own folder under the temp path, so tests that assert on the folder's
	/// files do not see each other's output.
	/// </summary>
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "pb-" + Guid.NewGuid().ToString("N"));
	public static readonly DateTime Monday = new DateTime(2025, 3, 3);

	public ExchangeHost()
	{
		// The add-in must be started before the project is filled, and the resources are added
		// first, so Ivanov gets resource ID 1 and Petrov ID 2.
		AddIn = StartTests.Start(App);
		Directory.CreateDirectory(Dir);
		Project = App.ActiveProject;
		Project.ProjectStart = Monday;
		MSP.Resource ivanov = Project.Resources.Add("Ivanov"), petrov = Project.Resources.Add("Petrov");
		ivanov.EMailAddress = "ivanov@example.com";
		petrov.EMailAddress = "petrov@example.com";
		// "Stage" keeps the default outline level 1 and the next three tasks are set to level 2,
		// so Stage becomes their summary task.
		Project.Tasks.Add("Stage");
		MSP.Task previous = null;
		foreach (var (name, res, days) in new[] { ("Dig", ivanov, 3), ("Build", petrov, 2), ("Paint", ivanov, 1) })
		{
			MSP.Task t = Project.Tasks.Add(name);
			t.OutlineLevel = 2;
			// 480 minutes are one 8-hour day, so Dig gets 1440 minutes of work.
			t.Assignments.Add(t.ID, res.ID).Work = days * 480.0;
			if (previous != null)
				t.LinkPredecessors(previous);
			previous = t;
		}
	}

	/// <summary>
	/// First throws when no task has that name, so a misspelt name fails the test at once.
	/// </summary>
	public MSP.Task Task(string name) => Project.Tasks.Cast<MSP.Task>().First(t => t.Name == name);
	public MSP.Assignment Assignment(string task) => Task(task).Assignments.Cast<MSP.Assignment>().First();
	public string File(string name) => Path.Combine(Dir, name);

	/// <summary>The built-in schema of actual work per day (planned work beside it), here sent to each worker, with a
	/// comment field and a row for a new assignment.</summary>
	public static ExchangeSchema Schema()
	{
		// Takes the first listed schema that has assignment data.
		ExchangeSchema schema = ExchangeSchemasManager.Schemas.First(s => s.AssignmentsData != null);
		// Distributing by work resource makes one workbook per worker, named from the chosen file
		// name, as in Plan_Ivanov.xlsx.
		schema.TaskDistribution = new TaskDistributionSettings { Type = TaskDistributionTypes.WorkResource };
		schema.NewAssignments = new NewAssignmentsSettings(1);
		schema.Fields = new[] { new FieldSettings("Comment", MSP.PjField.pjTaskText1, false, false) };
		return schema;
	}

	public static Action<Form> Choose(ExchangeSchema schema) => f =>
	{
		// Picks the schema in the list and confirms, as the user would in the schema dialog.
		Dialogs.Find<ListBox>(f, "schemasList").SelectedItem = schema;
		Dialogs.Find<Button>(f, "okButton").PerformClick();
	};

	/// <summary>Export to Excel from the ribbon: the schema, the file name Plan.xlsx, then the closing message (or the given dialogs).</summary>
	public void Export(ExchangeSchema schema, params Action<Form>[] after)
	{
		// The handlers answer the dialogs in the order they open. A test that passes its own
		// handlers replaces the default OK click on the closing message; it must then close any
		// error message itself.
		Dialogs.Run(() => AddIn.Ribbon.OnAction("ExportToExcel"),
			new[] { Choose(schema), f => Dialogs.File(f, File("Plan.xlsx")) }.Concat(after.Length > 0 ? after : new Action<Form>[] { f => Dialogs.Click(f, "OK") }).ToArray());
	}

	public static ExchangeDocument Read(string path) => SpreadsheetReader.SpreadsheetToDocument(OXMLReader.LoadWorkbook(path));

	/// <summary>The tracked documents of this project, as DocumentTracking.xml holds them.</summary>
	public List<ExportedDocument> Tracked()
	{
		// The file can also list documents of other projects, so only those whose ProjectGuid
		// matches this project's server GUID are kept.
		using (var s = System.IO.File.OpenRead(SettingsStore.SettingsDirectory + "DocumentTracking.xml"))
			return ((ExportedDocument[])new XmlSerializer(typeof(ExportedDocument[])).Deserialize(s))
				.Where(d => d.ProjectGuid == new Guid(Project.GetServerProjectGuid())).ToList();
	}

	/// <summary>Planned values per period start of a task's first assignment in a read workbook.</summary>
	public static Dictionary<DateTime, double> Reported(ExchangeDocument doc, MSP.Task task) =>
		doc.Tasks.Single(t => t.ID == task.UniqueID).Assignments[0].TimescaledData
			.Where(d => d is ReportedDataInfo && d.Value != null).ToDictionary(d => d.Period.Start, d => d.Value.Value);

	/// <summary>Edits cells of a workbook's sheet as a spreadsheet program does, which also sets the modified date; null empties a cell.</summary>
	public static void Edit(string path, int sheet, params (string cell, object value)[] values)
	{
		using (var doc = SpreadsheetDocument.Open(path, true))
		{
			var part = (WorksheetPart)doc.WorkbookPart.GetPartById(doc.WorkbookPart.Workbook.Sheets.Elements<Ss.Sheet>().ElementAt(sheet).Id);
			var data = part.Worksheet.GetFirstChild<Ss.SheetData>();
			foreach (var (reference, value) in values)
			{
				// The row number is taken from the digits of the reference, so "C12" gives row 12.
				uint r = uint.Parse(new string(reference.Where(char.IsDigit).ToArray()));
				var row = data.Elements<Ss.Row>().FirstOrDefault(x => x.RowIndex == r)
					?? data.InsertAt(new Ss.Row { RowIndex = r }, data.Elements<Ss.Row>().Count(x => x.RowIndex < r));
				// Column letters are ordered by length first, then by text. Within one row "Z5"
				// keys as "02Z5" and "AA5" as "03AA5", so Z comes before AA as in a sheet.
				Func<string, string> key = a => a.Length.ToString("00") + a;
				var cell = row.Elements<Ss.Cell>().FirstOrDefault(c => c.CellReference == reference)
					?? row.InsertAt(new Ss.Cell { CellReference = reference }, row.Elements<Ss.Cell>().Count(c => string.CompareOrdinal(key(c.CellReference), key(reference)) < 0));
				// The old value is dropped first; a null value then removes the cell altogether.
				cell.RemoveAllChildren();
				if (value == null)
					cell.Remove();
				else if (value is string s)
				{
					var strings = doc.WorkbookPart.SharedStringTablePart.SharedStringTable;
					// A string is appended to the shared string table, and the cell points at the
					// new last item by its zero-based index.
					strings.AppendChild(new Ss.SharedStringItem(new Ss.Text(s)));
					cell.DataType = Ss.CellValues.SharedString;
					cell.AppendChild(new Ss.CellValue((strings.ChildElements.Count - 1).ToString()));
				}
				else
				{
					cell.DataType = null;
					// Numbers are written with the invariant culture so the XML holds a decimal
					// point whatever the machine's locale.
					cell.AppendChild(new Ss.CellValue(Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture)));
				}
			}
			// Set last, while the document is open for editing; disposing it saves the changes.
			doc.PackageProperties.Modified = DateTime.Now;
		}
	}
}

/// <summary>
/// The xUnit collection "Dialogs" keeps these tests from running in parallel with other tests of
/// that collection.
/// </summary>
[Collection("Dialogs")]
public class ExportTests
{
	[Fact]
	public void ExportWritesOneWorkbookPerWorkerAndTracksEach()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		host.Export(schema);

		// Only the workers with assignments get a workbook, each named after the chosen file with
		// the worker's name added.
		Assert.Equal(new[] { "Plan_Ivanov.xlsx", "Plan_Petrov.xlsx" }, Directory.GetFiles(host.Dir).Select(Path.GetFileName).OrderBy(n => n));
		ExchangeDocument ivanov = ExchangeHost.Read(host.File("Plan_Ivanov.xlsx")), petrov = ExchangeHost.Read(host.File("Plan_Petrov.xlsx"));
		// Each worker gets his tasks under their summary task, the schema's field and name, and the resources sheet.
		Assert.Equal(new[] { "Stage", "Dig", "Paint" }.Select(n => host.Task(n).UniqueID), ivanov.Tasks.Select(t => t.ID));
		Assert.Equal(new[] { "Stage", "Build" }.Select(n => host.Task(n).UniqueID), petrov.Tasks.Select(t => t.ID));
		Assert.Equal(schema.Name, ivanov.SchemaName);
		Assert.All(ivanov.Tasks, t => Assert.Equal("Comment", t.Fields.Single().Alias));
		// The resources sheet lists every resource, not only the recipient; Fields[0] holds the
		// name and Fields[2] the e-mail address.
		Assert.Equal(new[] { "Ivanov", "Petrov" }, ivanov.ResourceData.Resources.Select(r => (string)r.Fields[0].Value));
		Assert.Equal("ivanov@example.com", ivanov.ResourceData.Resources[0].Fields[2].Value);
		// Planned work in hours per day, and the assignment the requested actual work goes to.
		Assert.Equal(new[] { 0, 1, 2 }.ToDictionary(i => ExchangeHost.Monday.AddDays(i), i => 8.0), ExchangeHost.Reported(ivanov, host.Task("Dig")));
		Assert.Equal(new Dictionary<DateTime, double> { { ExchangeHost.Monday.AddDays(7), 8 } }, ExchangeHost.Reported(ivanov, host.Task("Paint")));
		Assert.Equal(host.Assignment("Build").UniqueID, petrov.Tasks[1].Assignments.Single().ID);
		Assert.Equal(RequestedTimescaledDataTypes.ActualWork, petrov.TimescaledArea.RequestedDataType);
		// Names carry their outline level as an indent.
		Worksheet ws = OXMLReader.LoadWorkbook(host.File("Plan_Ivanov.xlsx")).SingleWorksheet;
		// The names stand two columns right of the TaskIds range, and a level-2 task is indented
		// by three spaces.
		Assert.Equal(new[] { "Stage", "   Dig", "   Paint" }, ws.NamedRanges["TaskIds"].Cells.Cast<CellAddress>()
			.Select(a => ws.GetCellValue(a.Row, a.Col + 2)).OfType<CellDataString>().Select(c => c.Value));

		List<ExportedDocument> tracked = host.Tracked();
		Assert.Equal(new[] { "Ivanov", "Petrov" }, tracked.Select(d => d.Recepient).OrderBy(n => n));
		// Each workbook is tracked with its file path, and LastImported stays at DateTime.MinValue
		// because nothing has been imported back yet.
		Assert.All(tracked, d => Assert.True(System.IO.File.Exists(d.FilePath) && d.LastImported == DateTime.MinValue));
		Assert.Equal(ivanov.Properties.DocumentGuid, tracked.Single(d => d.Recepient == "Ivanov").DocumentGuid);
	}

	[Fact]
	public void FilteredSchemaKeepsOnlyTheTasksTheFilterKeeps()
	{
		var host = new ExchangeHost();
		// Setting 100 percent makes the task's actual work equal its work, so Dig counts as
		// complete and the "Incomplete Tasks" filter drops it.
		host.Task("Dig").PercentWorkComplete = 100;
		ExchangeSchema schema = ExchangeHost.Schema();
		schema.TaskFilter = new TaskFilterSettings("Incomplete Tasks");
		host.Export(schema);

		Assert.Equal(new[] { "Stage", "Paint" }.Select(n => host.Task(n).UniqueID), ExchangeHost.Read(host.File("Plan_Ivanov.xlsx")).Tasks.Select(t => t.ID));
		// The user's view and filter are put back.
		Assert.Equal("Gantt Chart", host.Project.CurrentView);
		Assert.Equal("All Tasks", host.Project.CurrentFilter);
	}

	[Fact]
	public void CancellingTheSchemaChoiceWritesNothingAndShowsNoError()
	{
		var host = new ExchangeHost();
		// The only handler clicks Cancel in the schema dialog, so no file dialog or message
		// follows.
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("ExportToExcel"), f => Dialogs.Find<Button>(f, "cancelButton").PerformClick());

		Assert.Empty(Directory.GetFiles(host.Dir));
		Assert.Empty(host.Tracked());
	}

	[Fact]
	public void FilterTheProjectLacksIsReportedAndNothingWritten()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		schema.TaskFilter = new TaskFilterSettings("No Such Filter");
		// The handler closes the error message. Screen updating must be on again after the export
		// fails.
		host.Export(schema, f => Dialogs.Click(f, "OK"));

		Assert.Empty(Directory.GetFiles(host.Dir));
		Assert.True(host.App.ScreenUpdating);
	}

	[Fact]
	public void UnregisteredCopyRefusesProjectOverTheTaskLimit()
	{
		var host = new ExchangeHost();
		// With Stage, Dig, Build and Paint already there, 97 more tasks make 101, the count the
		// refusal message must quote.
		for (int i = 0; i < 97; i++)
			host.Project.Tasks.Add("Task " + i);
		string message = null;
		host.Export(ExchangeHost.Schema(), f => { message = Dialogs.Text(f); Dialogs.Click(f, "OK"); });

		Assert.Contains("101", message);
		Assert.Empty(Directory.GetFiles(host.Dir));
	}

	[Fact]
	public void DeviationWithoutReportedDataKeepsPeriodsUnderTheirDates()
	{
		var host = new ExchangeHost();
		// Dig's actual work is set to all 1440 minutes of its planned work.
		host.Assignment("Dig").ActualWork = 3 * 480.0;
		ExchangeSchema schema = ExchangeHost.Schema();
		schema.AssignmentsData.TimescaledData.ResourceData = new AssnTSDSettings
			{ RequestedData = new RequestedData(RequestedTimescaledDataTypes.ActualWork), ShowDeviation = true };
		host.Export(schema);

		ExchangeDocument doc = ExchangeHost.Read(host.File("Plan_Ivanov.xlsx"));
		// All entries with a value are read here, not only the reported ones, and they still fall
		// on Monday to Wednesday. doc.Tasks[1] is Dig because Stage comes first.
		Assert.Equal(new[] { 0, 1, 2 }.ToDictionary(i => ExchangeHost.Monday.AddDays(i), i => 8.0),
			doc.Tasks[1].Assignments[0].TimescaledData.Where(d => d.Value != null).ToDictionary(d => d.Period.Start, d => d.Value.Value));
	}
}
