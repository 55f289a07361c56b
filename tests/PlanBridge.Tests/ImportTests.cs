/*
 * Drives the Excel import end to end through the add-in's ribbon command and its dialogs, then
 * checks what lands in the project. Each test exports a workbook from a fresh host, edits cells in
 * it, and runs the import, with handlers answering the dialogs in the order they open. The checks
 * read task fields, per-day timescaled work and the tracked documents. All expected work values
 * are in minutes, so an hour typed into a cell reads back as 60.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.ExcelExchange.Schema;
using Xunit;
using MSP = Microsoft.Office.Interop.MSProject;

/// <summary>
/// Ivanov's workbook of the host's project (ExportTests.cs): row 9 is "Dig", row 10 its assignment, row 11 its new
/// assignment; column F the comment, then two columns a day from Monday (actual work, planned work): G/H, I/J, ...
/// </summary>
[Collection("Dialogs")]
public class ImportTests
{
	/// <summary>The trial notice of the unregistered copy, answered as after its countdown.</summary>
	static void Trial(Form f) => f.DialogResult = DialogResult.OK;

	/// <summary>
	/// Every import opens with the trial notice and then the file chooser, so these two answers
	/// always come first. The caller's handlers only cover the dialogs that follow, such as the
	/// closing confirmation.
	/// </summary>
	static void Import(ExchangeHost host, string file, params Action<Form>[] after) =>
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("ImportFromExcel"),
			new Action<Form>[] { Trial, f => Dialogs.File(f, file) }.Concat(after).ToArray());

	/// <summary>
	/// Asks for one day's bucket, from Monday plus the given number of days to that same day, at
	/// day resolution. Single() therefore expects exactly one value. Day 0 is Monday and day 1 is
	/// Tuesday, matching the column pairs G/H and I/J.
	/// </summary>
	static double Actual(MSP.Assignment a, int day, MSP.PjAssignmentTimescaledData type = MSP.PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork) =>
		Convert.ToDouble(a.TimeScaleData(ExchangeHost.Monday.AddDays(day), ExchangeHost.Monday.AddDays(day), type, MSP.PjTimescaleUnit.pjTimescaleDays).Cast<MSP.TimeScaleValue>().Single().Value);

	[Fact]
	public void ImportWritesTheEditedValuesAndMarksTheDocumentReturned()
	{
		var host = new ExchangeHost();
		host.Export(ExchangeHost.Schema());
		string file = host.File("Plan_Ivanov.xlsx");
		// Sets the comment on the task row, gives the existing assignment 4 hours on Monday and 6
		// on Tuesday, and names a second worker on the new-assignment row with 2 hours on Monday.
		ExchangeHost.Edit(file, 0, ("F9", "checked"), ("G10", 4), ("I10", 6), ("E11", "Petrov"), ("G11", 2));
		// The trial notice goes on only after its countdown.
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("ImportFromExcel"),
			f =>
			{
				// This handler answers the trial notice itself instead of using Trial. The OK
				// button must start disabled and only enable once the countdown ends.
				Button ok = Dialogs.Find<Button>(f, "okButton");
				Assert.False(ok.Enabled);
				// A timer polls every 200 ms rather than blocking the handler, so the form keeps
				// running its countdown. It clicks OK once the button enables, and disposes itself
				// first so it fires only once.
				var wait = new Timer { Interval = 200 };
				wait.Tick += (s, e) => { if (ok.Enabled) { wait.Dispose(); ok.PerformClick(); } };
				wait.Start();
			},
			f => Dialogs.File(f, file),
			f => Dialogs.Click(f, "OK"));

		MSP.Task dig = host.Task("Dig");
		Assert.Equal("checked", dig.GetField(MSP.PjField.pjTaskText1));
		MSP.Assignment ivanov = host.Assignment("Dig");
		// 4 hours is 240 minutes and 6 hours is 360 minutes, written into Monday's and Tuesday's
		// actual work.
		Assert.Equal(new[] { 240.0, 360 }, new[] { Actual(ivanov, 0), Actual(ivanov, 1) });
		// The new-assignment row created an assignment for the second worker, who had none on this
		// task before.
		MSP.Assignment petrov = dig.Assignments.Cast<MSP.Assignment>().Single(a => a.ResourceName == "Petrov");
		Assert.Equal(120.0, Actual(petrov, 0));
		// The task total is the sum of every assignment: 240 + 360 + 120 = 720 minutes.
		Assert.Equal(720.0, (double)dig.ActualWork);
		var tracked = host.Tracked();
		// Only the document that was imported gets its return and import times set. The other
		// recipient's document keeps DateTime.MinValue, meaning it was never imported.
		Assert.True(tracked.Single(d => d.Recepient == "Ivanov").Returned > DateTime.MinValue);
		Assert.True(tracked.Single(d => d.Recepient == "Ivanov").LastImported > DateTime.MinValue);
		Assert.Equal(DateTime.MinValue, tracked.Single(d => d.Recepient == "Petrov").LastImported);
	}

	[Fact]
	public void MaterialAmountsComeBackAsExportWroteThem()
	{
		var host = new ExchangeHost();
		MSP.Resource brick = host.Project.Resources.Add("Brick");
		brick.Type = MSP.PjResourceTypes.pjResourceTypeMaterial;
		// A material assignment of 500 units sits beside the work assignment, so the check covers
		// amounts as well as minutes.
		MSP.Assignment bricks = host.Task("Build").Assignments.Add(host.Task("Build").ID, brick.ID, 500);
		var schema = new ExchangeSchema("Amounts")
		{
			Fields = new[] { new FieldSettings("Work", MSP.PjField.pjTaskWork, false, false) },
			AssignmentsData = new AssignmentsDataSettings { ShowFields = true },
		};
		ExchangeSchemasManager.Schemas.Add(schema);
		host.Export(schema);
		// No cells are given, so the workbook keeps the values export wrote. The import must then
		// read them back unchanged.
		ExchangeHost.Edit(host.File("Plan.xlsx"), 0);
		Import(host, host.File("Plan.xlsx"), f => Dialogs.Click(f, "OK"));

		// The material amount stays 500 units, not converted as if it were minutes, and the work
		// assignment stays at 960 minutes.
		Assert.Equal(500.0, (double)bricks.Work);
		Assert.Equal(2 * 480.0, (double)host.Assignment("Build").Work);
	}

	[Fact]
	public void UnknownSchemaNameAsksForASchema()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		host.Export(schema);
		string file = host.File("Plan_Ivanov.xlsx");
		// E3 holds the schema name written by export. A name that matches no schema makes the
		// import ask for one, and the test answers with the exported schema.
		ExchangeHost.Edit(file, 0, ("E3", "Unknown"), ("F9", "checked"));
		Import(host, file, ExchangeHost.Choose(schema), f => Dialogs.Click(f, "OK"));

		Assert.Equal("checked", host.Task("Dig").GetField(MSP.PjField.pjTaskText1));
	}

	[Fact]
	public void EmptySchemaNameCellAsksForASchema()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		host.Export(schema);
		string file = host.File("Plan_Ivanov.xlsx");
		// A null value clears the schema-name cell. The import must ask for a schema just as it
		// does for an unknown name.
		ExchangeHost.Edit(file, 0, ("E3", null), ("F9", "checked"));
		Import(host, file, ExchangeHost.Choose(schema), f => Dialogs.Click(f, "OK"));

		Assert.Equal("checked", host.Task("Dig").GetField(MSP.PjField.pjTaskText1));
	}

	[Fact]
	public void UnchangedDocumentAsksAndNoLeavesTheProjectAsItWas()
	{
		var host = new ExchangeHost();
		// Export runs while the assignment has 480 minutes of actual work, then the project is
		// reset to 0. The workbook and the project now differ, although nobody edited the
		// workbook.
		host.Assignment("Dig").ActualWork = 480.0;
		host.Export(ExchangeHost.Schema());
		host.Assignment("Dig").ActualWork = 0.0;
		// Answering No to the question about an unedited document must leave the project's 0 in
		// place. No document may be marked as imported.
		Import(host, host.File("Plan_Ivanov.xlsx"), f => Dialogs.Click(f, "No"));

		Assert.Equal(0.0, (double)host.Task("Dig").ActualWork);
		Assert.All(host.Tracked(), d => Assert.Equal(DateTime.MinValue, d.LastImported));
	}

	[Fact]
	public void EscapeAtTheTrialNoticeStopsTheImport()
	{
		var host = new ExchangeHost();
		host.Export(ExchangeHost.Schema());
		ExchangeHost.Edit(host.File("Plan_Ivanov.xlsx"), 0, ("F9", "checked"));
		// ProcessCmdKey is protected, so reflection sends it the Escape key. No handler is given
		// for the file chooser, because closing the trial notice must end the import before that
		// dialog opens.
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("ImportFromExcel"), f =>
			f.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { new Message(), Keys.Escape }));

		// The comment cell was edited, yet the task's text field stays unset, which shows nothing
		// was read.
		Assert.Equal(string.Empty, host.Task("Dig").GetField(MSP.PjField.pjTaskText1));
	}

	[Fact]
	public void NewResourceAndResourceFieldsAreWrittenWhereTheSchemaAllows()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		// One empty row for a new resource, and permission to import resource fields, change the
		// resources sheet that export writes. The second sheet's layout depends on this.
		schema.NewResources = new NewResourcesSettings(1);
		schema.AllowResFieldsImport = true;
		host.Export(schema);
		string file = host.File("Plan_Ivanov.xlsx");
		// The resources sheet: row 3 takes a new resource (name in C, e-mail in F), then Ivanov and Petrov.
		ExchangeHost.Edit(file, 1, ("C3", "Sidorov"), ("F3", "sidorov@example.com"), ("F4", "ivan@example.com"));
		// The new-assignment row names the resource added on the resources sheet. The import has
		// to create that resource before it can assign it.
		ExchangeHost.Edit(file, 0, ("E11", "Sidorov"), ("G11", 2));
		Import(host, file, f => Dialogs.Click(f, "OK"));

		MSP.Resource sidorov = host.Project.Resources.Cast<MSP.Resource>().Single(r => r.Name == "Sidorov");
		Assert.Equal("sidorov@example.com", sidorov.EMailAddress);
		Assert.Equal("ivan@example.com", host.Assignment("Dig").Resource.EMailAddress);
		// The 2 hours on the new resource's row come back as 120 minutes of actual work.
		Assert.Equal(120.0, (double)host.Task("Dig").Assignments.Cast<MSP.Assignment>().Single(a => a.Resource == sidorov).ActualWork);
	}

	[Fact]
	public void ActualOvertimeEnteredPerPeriodIsWritten()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		// With actual overtime requested, the per-day cells carry overtime instead of regular
		// actual work.
		schema.AssignmentsData.TimescaledData.ResourceData.RequestedData.Type = RequestedTimescaledDataTypes.ActualOvertimeWork;
		host.Export(schema);
		ExchangeHost.Edit(host.File("Plan_Ivanov.xlsx"), 0, ("I10", 3));
		Import(host, host.File("Plan_Ivanov.xlsx"), f => Dialogs.Click(f, "OK"));

		// 3 hours on Tuesday is 180 minutes of actual overtime, and the task total sums to the
		// same 180.
		Assert.Equal(180.0, Actual(host.Assignment("Dig"), 1, MSP.PjAssignmentTimescaledData.pjAssignmentTimescaledActualOvertimeWork));
		Assert.Equal(180.0, (double)host.Task("Dig").ActualOvertimeWork);
	}

	[Fact]
	public void DetailRowsBecomeSubtasksOnTheLevelsOfTheirIndents()
	{
		var host = new ExchangeHost();
		ExchangeSchema schema = ExchangeHost.Schema();
		// Dropping new assignments removes those rows, and two detail rows per task are added.
		// This shifts the task's detail rows to 13 and 14.
		schema.NewAssignments = null;
		schema.TaskDetalization = new TaskDetalizationSettings(2);
		host.Export(schema);
		// Without new assignments, "Stage" and its two detail rows come first, then "Dig", its assignment and its
		// detail rows (13, 14).
		ExchangeHost.Edit(host.File("Plan_Ivanov.xlsx"), 0, ("D13", "Survey"), ("D14", "   Stakes"));
		Import(host, host.File("Plan_Ivanov.xlsx"), f => Dialogs.Click(f, "OK"));

		// Text with no indent becomes a subtask one level under its task, at level 3. The indented
		// text goes one level deeper, to 4. The later tasks keep their own levels.
		Assert.Equal(new[] { "Stage:1", "Dig:2", "Survey:3", "Stakes:4", "Build:2", "Paint:2" },
			host.Project.Tasks.Cast<MSP.Task>().Select(t => t.Name + ":" + t.OutlineLevel));
	}
}
