/*
 * Tests how exchange schemas are stored and edited: created on first start, written to the schemas
 * file, read back on load, and changed through the manage, edit and select forms. Each test starts
 * with a new application and project, removes the file and clears the list, then loads the schemas
 * again, so the two built-in schemas are in place. Form-driven tests go through manage: its
 * handler acts on the manage form, posted with later, and the next handlers answer the dialogs it
 * opens. Results are read back from the file with saved.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.ExcelExchange.Schema;
using Xunit;
using Application = Microsoft.Office.Interop.MSProject.Application;

/// <summary>Exchange schemas: loaded at start, managed and edited through the forms, kept in ExchangeSchemas.xml.</summary>
public class SchemaTests
{
	/// <summary>
	/// Schema names and messages come from the add-in's resources, so the built-in names and the
	/// error texts match in any interface language.
	/// </summary>
	static readonly ResourceManager txt = new ResourceManager("ProjectCommunicator.ExcelExchange.TxtExcel", typeof(ExchangeSchemasManager).Assembly);
	static readonly string plan = txt.GetString("BS_Planning_Title");
	readonly Application app = new Application();

	public SchemaTests()
	{
		// Every test starts from a first run, with a project holding resources in groups.
		Project p = app.FileNew();
		// The resources are given groups because the schema forms offer resource data. Walls gives
		// the project a task.
		p.Resources.Add("Ivanov").Group = "Builders";
		p.Resources.Add("Petrov").Group = "Painters";
		p.Tasks.Add("Walls");
		ProjectCommunicator.PBApp.Init(app);
		firstRun();
		// Loading right after the file is removed has to give the two built-in schemas, which
		// later tests reach as Schemas[0] and Schemas[1].
		ExchangeSchemasManager.LoadSchemas();
	}

	static void firstRun()
	{
		ExchangeSchemasManager.Schemas.Clear();
		File.Delete(ExchangeSchemasManager.SchemasFilePath);
	}

	static ExchangeSchema[] saved()
	{
		// Reads the file directly rather than through the manager, so a check sees what was
		// actually written to disk.
		using (var s = File.OpenRead(ExchangeSchemasManager.SchemasFilePath))
			return (ExchangeSchema[])new XmlSerializer(typeof(ExchangeSchema[])).Deserialize(s);
	}

	static PjField[] fields(ExchangeSchema s)
	{
		return s.Fields.Select(x => x.Type).ToArray();
	}

	static T find<T>(Form f, string name) where T : Control
	{
		return Dialogs.Find<T>(f, name);
	}

	static void click(Form f, string name)
	{
		find<Button>(f, name).PerformClick();
	}

	/// <summary>Runs an action on a dialog once its handler has returned, so the dialogs the action opens reach the next handlers.</summary>
	static Action<Form> later(Action<Form> act)
	{
		return f => f.BeginInvoke((Action)(() => act(f)));
	}

	/// <summary>Opens Manage schemas from the ribbon, acts on it and closes it; the dialogs it opens go to the other handlers.</summary>
	static void manage(Action<Form> act, params Action<Form>[] dialogs)
	{
		// The manage form's handler is wrapped in later, so the forms that act opens reach the
		// handlers listed after it. It ends by pressing close so the command returns.
		Dialogs.Run(() => new ProjectCommunicator.MainRibbon().OnAction("ManageSchemas"),
			new[] { later(f => { act(f); click(f, "closeButton"); }) }.Concat(dialogs).ToArray());
	}

	/// <summary>The error a form's ErrorProvider (formErrors) shows beside a control.</summary>
	internal static string Error(Form f, Control c)
	{
		// The ErrorProvider is a private field, so it is reached through reflection.
		return ((ErrorProvider)f.GetType().GetField("formErrors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).GetError(c);
	}

	static void pick(Form f, string schema, string button)
	{
		var list = find<ListBox>(f, "schemasList");
		// Selecting the list item by schema name before clicking makes the button act on that
		// schema.
		list.SelectedItem = list.Items.Cast<ExchangeSchema>().First(s => s.Name == schema);
		click(f, button);
	}

	/// <summary>Adds a field as the user does, on the Columns page.</summary>
	static void addField(Form f, PjField field)
	{
		// The Columns tab is selected first, so the field list and the add button are the ones the
		// user would reach.
		find<TabControl>(f, "mainTabControl").SelectedTab = find<TabPage>(f, "tabColumns");
		var list = find<ListBox>(f, "availFieldsList");
		list.SelectedItem = list.Items.Cast<ClientField>().First(c => c.FieldId == field);
		click(f, "addToFieldsButton");
	}

	[Fact]
	public void FirstStartWritesBuiltInSchemasAndReadsThemBack()
	{
		firstRun();
		new ProjectCommunicator.ThisAddIn().Startup(app);
		// Startup on a first run writes the planning and execution schemas to the file in that
		// order. The loaded schemas keep the GUIDs that were written.
		Assert.Equal(new[] { plan, txt.GetString("BS_Execution_Title") }, saved().Select(s => s.Name));
		Assert.Equal(saved().Select(s => s.Guid), ExchangeSchemasManager.Schemas.Select(s => s.Guid));
		Assert.Equal(new[] { PjField.pjTaskDuration, PjField.pjTaskCost }, fields(ExchangeSchemasManager.Schemas[0]));
	}

	[Fact]
	public void CreateKeepsChosenFieldOrderFilterAndWeeklyWork()
	{
		manage(f => click(f, "createButton"), f =>
		{
			find<TextBox>(f, "nameText").Text = "Weekly";
			addField(f, PjField.pjTaskName);
			addField(f, PjField.pjTaskStart);
			addField(f, PjField.pjTaskText1);
			var grid = find<DataGridView>(f, "fieldsGridView");
			// Row 2 is the third field added. Moving it up gives the order Name, Text1, Start,
			// which must survive saving and loading.
			grid.CurrentCell = grid.Rows[2].Cells[1];
			click(f, "fieldUpButton");
			find<CheckBox>(f, "filterCheck").Checked = true;
			find<ComboBox>(f, "filterCombo").SelectedItem = "Incomplete Tasks";
			find<CheckBox>(f, "showTSDGanttCheck").Checked = true;
			find<RadioButton>(f, "tsdDimensionWeekRadio").Checked = true;
			find<CheckBox>(f, "tsdReportDataCheck").Checked = true;
			click(f, "okButton");
		});

		// Read back as the host's next start reads it.
		ExchangeSchemasManager.LoadSchemas();
		ExchangeSchema s = ExchangeSchemasManager.Schemas.Single(x => x.Name == "Weekly");
		Assert.Equal(new[] { PjField.pjTaskName, PjField.pjTaskText1, PjField.pjTaskStart }, fields(s));
		Assert.Equal("Incomplete Tasks", s.TaskFilter.Name);
		Assert.Equal(TimescaledPeriodDimensions.Week, s.AssignmentsData.TimescaledData.Dimension);
		// Selecting the report-data option must save Work as the reported data type.
		Assert.Equal(ReportedTimescaledDataTypes.Work, s.AssignmentsData.TimescaledData.ResourceData.ReportedData.Type);
	}

	[Fact]
	public void EditKeepsGuidAndSavesFieldsInNumberOrderWhateverTheGridSort()
	{
		Guid guid = ExchangeSchemasManager.Schemas[0].Guid;
		manage(f => pick(f, plan, "editButton"), f =>
		{
			addField(f, PjField.pjTaskName);
			var grid = find<DataGridView>(f, "fieldsGridView");
			// Sorting the grid by name in descending order changes only what is shown. The saved
			// fields must keep their list order, with the added Name last.
			grid.Sort(grid.Columns["fieldsNameColumn"], ListSortDirection.Descending);
			click(f, "okButton");
		});
		ExchangeSchema s = saved().Single(x => x.Name == plan);
		// Editing must keep the schema's GUID.
		Assert.Equal(guid, s.Guid);
		Assert.Equal(new[] { PjField.pjTaskDuration, PjField.pjTaskCost, PjField.pjTaskName }, fields(s));
	}

	[Fact]
	public void EditKeepsALaterCustomPeriodAndMovesAFieldAddedAfterADelete()
	{
		string execution = txt.GetString("BS_Execution_Title");
		// A custom period from 10 to 40 days ahead is set on the execution schema only. Editing
		// that schema must not replace it.
		var period = new CustomDuration(DateTime.Today.AddDays(10), DateTime.Today.AddDays(40));
		ExchangeSchemasManager.Schemas.Single(x => x.Name == execution).AssignmentsData.TimescaledData.Duration = period;
		// The first handler edits the planning schema, and the second only presses OK on the
		// execution schema.
		manage(f => { pick(f, plan, "editButton"); pick(f, execution, "editButton"); }, f =>
		{
			find<TabControl>(f, "mainTabControl").SelectedTab = find<TabPage>(f, "tabColumns");
			var grid = find<DataGridView>(f, "fieldsGridView");
			// Deleting the first row leaves Cost. Name is then added as row 1 and moved up, giving
			// Name, Cost.
			grid.Rows[0].Selected = true;
			click(f, "deleteFieldButton");
			addField(f, PjField.pjTaskName);
			grid.CurrentCell = grid.Rows[1].Cells[1];
			click(f, "fieldUpButton");
			click(f, "okButton");
		}, f => click(f, "okButton"));
		Assert.Equal(new[] { PjField.pjTaskName, PjField.pjTaskCost }, fields(saved().Single(x => x.Name == plan)));
		Assert.Equal(period.Start, ((CustomDuration)saved().Single(x => x.Name == execution).AssignmentsData.TimescaledData.Duration).Start);
	}

	[Fact]
	public void CopyAddsSchemaWithNewGuid()
	{
		// The copy is named after the original, with the localized copy word after a space. It
		// keeps the same fields but gets its own GUID.
		manage(f => pick(f, plan, "copyButton"));
		var all = saved();
		ExchangeSchema copy = all.Single(x => x.Name == plan + " " + txt.GetString("Copy"));
		Assert.NotEqual(all[0].Guid, copy.Guid);
		Assert.Equal(fields(all[0]), fields(copy));
	}

	[Fact]
	public void DeleteRemovesSchemaOnYesOnly()
	{
		// Delete is chosen twice. The first confirmation is answered No, which keeps the schema,
		// and the second Yes, which removes it.
		manage(f => { pick(f, plan, "deleteButton"); pick(f, plan, "deleteButton"); },
			f => Dialogs.Click(f, "No"), f => Dialogs.Click(f, "Yes"));
		Assert.Equal(new[] { txt.GetString("BS_Execution_Title") }, saved().Select(s => s.Name));
	}

	[Fact]
	public void SelectSchemaReturnsChosenSchema()
	{
		ExchangeSchema chosen = null;
		Dialogs.Run(() =>
		{
			// The select form is shown on its own, outside the ribbon, and only a result of OK
			// makes the test read SelectedSchema.
			using (var f = new FrmSelectSchema(ExchangeSchemasManager.Schemas))
				if (f.ShowDialog() == DialogResult.OK)
					chosen = f.SelectedSchema;
		}, f =>
		{
			find<ListBox>(f, "schemasList").SelectedItem = ExchangeSchemasManager.Schemas[1];
			click(f, "okButton");
		});
		Assert.Same(ExchangeSchemasManager.Schemas[1], chosen);
	}

	[Fact]
	public void SelectSchemaRefusesOkWithNothingChosen()
	{
		DialogResult result = DialogResult.None;
		// OK with nothing selected raises a message box, which the third handler reads. later lets
		// that box reach the handler, and Cancel then gives the result.
		Dialogs.Run(() => { using (var f = new FrmSelectSchema(ExchangeSchemasManager.Schemas)) result = f.ShowDialog(); },
			later(f => { click(f, "okButton"); click(f, "cancelButton"); }),
			f => { Assert.Equal(txt.GetString("FSS_SchemaNotSelected"), Dialogs.Text(f)); Dialogs.Click(f, "OK"); });
		Assert.Equal(DialogResult.Cancel, result);
	}

	[Fact]
	public void SchemaWithNoNameIsRefused()
	{
		string error = null;
		bool closed = false, closedByOk = false;
		manage(f => click(f, "createButton"), f =>
		{
			f.FormClosed += (s, e) => closed = true;
			// A name of only spaces must count as empty. The error appears beside the name box,
			// the form stays open and the file still holds only the two schemas.
			find<TextBox>(f, "nameText").Text = "  ";
			click(f, "okButton");
			error = Error(f, find<TextBox>(f, "nameText"));
			closedByOk = closed;
			if (!closed)
				click(f, "cancelButton");
		});
		Assert.False(closedByOk);
		Assert.Equal(txt.GetString("SS_SetSchemaName"), error);
		Assert.Equal(2, saved().Length);
	}

	[Fact]
	public void CancelledEditLeavesSchemaUntouched()
	{
		manage(f => pick(f, plan, "editButton"), f =>
		{
			// The name is changed and then Cancel is pressed, so the schema in memory must keep
			// its old name.
			find<TextBox>(f, "nameText").Text = "Changed";
			click(f, "cancelButton");
		});
		Assert.Equal(plan, ExchangeSchemasManager.Schemas[0].Name);
	}

	[Fact]
	public void DuplicateGuidsAreRenewedOnLoad()
	{
		var s = ExchangeSchemasManager.Schemas;
		// Saving two schemas with the same GUID and loading them again must keep the first one's
		// GUID and give the second a new one.
		s[1].Guid = s[0].Guid;
		ExchangeSchemasManager.SaveSchemas();
		ExchangeSchemasManager.LoadSchemas();
		Assert.Equal(saved()[0].Guid, ExchangeSchemasManager.Schemas[0].Guid);
		Assert.NotEqual(ExchangeSchemasManager.Schemas[0].Guid, ExchangeSchemasManager.Schemas[1].Guid);
	}

	[Fact]
	public void MalformedFileIsReportedAndStartGoesOn()
	{
		// The file holds only an opening root tag, so reading it fails. Startup must show the
		// load-error message and still create the ribbon.
		File.WriteAllText(ExchangeSchemasManager.SchemasFilePath, "<ArrayOfExchangeSchema>");
		var addIn = new ProjectCommunicator.ThisAddIn();
		Dialogs.Run(() => addIn.Startup(app), f =>
		{
			Assert.Equal(txt.GetString("SSWriter_SchemaFileLoadEx"), find<Label>(f, "messageLabel").Text);
			click(f, "okButton");
		});
		Assert.NotNull(addIn.Ribbon);
	}
}
