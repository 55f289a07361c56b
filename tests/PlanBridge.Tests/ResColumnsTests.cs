/*
 * Tests the resource-columns feature, which links a task field to the assignments of resources
 * chosen by code or group. Values are copied between the task field and those assignments in the
 * configured direction. Each test writes the column settings file first and then starts the
 * add-in, so the add-in reads those columns at startup. The ribbon commands are then driven
 * through their dialogs. Expected texts come from the add-in's own resources, so the checks hold
 * whatever the interface language.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator;
using ProjectCommunicator.ResColumns;
using ProjectCommunicator.Settings;
using Xunit;

[Collection("Dialogs")]
public class ResColumnsTests
{
	/// <summary>
	/// The two consecutive values are used as field ids, cast to PjField for task fields and to
	/// PjCustomField for renaming.
	/// </summary>
	const int number1 = 188743768, number2 = 188743769;
	const PjResourceTypes material = PjResourceTypes.pjResourceTypeMaterial, work = PjResourceTypes.pjResourceTypeWork;

	/// <summary>
	/// Reassigned on every start, so a restart within one test replaces it.
	/// </summary>
	MainRibbon ribbon;

	/// <summary>Saves the given columns as the settings file, then starts the add-in on a new project.</summary>
	Project start(params ColumnProperties[] columns)
	{
		var settings = new ResColumnsSettings();
		settings.Columns.AddRange(columns);
		// The settings file has to exist before the add-in starts, because the add-in reads the
		// columns when it starts.
		using (var fs = File.Create(SettingsStore.SettingsDirectory + "ResColumnsSettings.xml"))
			new XmlSerializer(typeof(ResColumnsSettings)).Serialize(fs, settings);
		ribbon = StartTests.Start().Ribbon;
		return PBApp.MSPApp.ActiveProject;
	}

	static ColumnProperties column(string title, int field, string resource, ColumnIdentificationModes mode, ColumnDirections direction, AssignmentDataTypes type)
	{
		return new ColumnProperties { Title = title, FieldId = field, ResourceId = resource, IdentificationMode = mode, Direction = direction, AssignmentDataType = type };
	}

	static Resource resource(Project p, string code, string group, PjResourceTypes type)
	{
		// The resource name is its code plus " res", which the columns grid shows as "code
		// [name]".
		Resource r = p.Resources.Add(code + " res");
		r.Code = code;
		r.Group = group;
		r.Type = type;
		return r;
	}

	static string text(string key)
	{
		return new System.Resources.ResourceManager("ProjectCommunicator.ResColumns.TxtResColumns", typeof(Ribbon).Assembly).GetString(key);
	}

	[Fact]
	public void UpdateColumnsCopiesBothWaysAndLogsADuplicateGroup()
	{
		// The first column copies assignment work into a task field, choosing resources by group.
		// The second copies a task field into actual work, choosing the resource by code.
		Project p = start(column("Volume", number1, "Vol", ColumnIdentificationModes.ByGroup, ColumnDirections.AssignmentToTask, AssignmentDataTypes.Work),
			column("Done", number2, "W", ColumnIdentificationModes.ByCode, ColumnDirections.TaskToAssignment, AssignmentDataTypes.ActualWork));
		Resource v1 = resource(p, "V1", "Vol", material), v2 = resource(p, "V2", "Vol", material), w = resource(p, "W", "Crew", work);
		Task dig = p.Tasks.Add("Dig"), pour = p.Tasks.Add("Pour"), lay = p.Tasks.Add("Lay");
		dig.Assignments.Add(dig.ID, v1.ID, 500);
		// The task has two assignments whose resources share one group. The copy must then log a
		// duplicate group instead of summing them.
		pour.Assignments.Add(pour.ID, v1.ID, 3);
		pour.Assignments.Add(pour.ID, v2.ID, 4);
		Assignment laying = lay.Assignments.Add(lay.ID, w.ID);
		laying.Work = 960.0;
		// The task field holds 4, and the copy into actual work must write it as 240 minutes, that
		// is 4 hours.
		lay.SetField((PjField)number2, "4");
		string log = null;

		Dialogs.Run(() => ribbon.OnAction("UpdateColumns"), f => { log = Dialogs.Find<TextBox>(f, "logText").Text; Dialogs.Click(f, "OK"); });

		Assert.Equal(500, double.Parse(dig.GetField((PjField)number1)));
		// With the duplicate group, the task field gets 3, the first assignment's amount, not 3 +
		// 4.
		Assert.Equal(3, double.Parse(pour.GetField((PjField)number1)));
		Assert.Equal(240, (double)laying.ActualWork, 6);
		// The log line is built with the same resource format and the same arguments, the task ID
		// and name and the group, so the check matches it exactly.
		Assert.Contains(string.Format(text("Log_ErrorDuplicateGroup"), pour.ID, "Pour", "Vol"), log);
	}

	[Fact]
	public void CreatedColumnIsSavedAndLoadsBack()
	{
		Project p = start();
		Task dig = p.Tasks.Add("Dig");
		// Selecting an assignment fills the create dialog with that assignment's resource, which
		// the handler checks before filling in the other fields.
		PBApp.MSPApp.SelectedItem = dig.Assignments.Add(dig.ID, resource(p, "V1", "Vol", material).ID);

		Dialogs.Run(() => ribbon.OnAction("CreateColumn"), f =>
		{
			Assert.Equal("V1", Dialogs.Find<ComboBox>(f, "resourceCombo").Text);
			Dialogs.Find<TextBox>(f, "titleTextBox").Text = "Planned";
			Dialogs.Find<ComboBox>(f, "fieldCombo").SelectedIndex = 0;
			Dialogs.Find<ComboBox>(f, "dataTypeCombo").SelectedIndex = 0;
			Dialogs.Click(f, "OK");
		});
		// The add-in is restarted on the same application, so the edit dialog shows the columns
		// read back from the saved settings.
		ribbon = StartTests.Start(PBApp.MSPApp).Ribbon;

		Dialogs.Run(() => ribbon.OnAction("EditColumns"), f =>
		{
			DataGridViewRow row = Dialogs.Find<DataGridView>(f, "columnsGridView").Rows.Cast<DataGridViewRow>().Single();
			Assert.Equal("Planned", row.Cells[0].Value);
			Assert.Equal("V1 [V1 res]", row.Cells[2].Value);
			Dialogs.Click(f, "Закрыть");
		});
	}

	[Fact]
	public void ColumnWithNoFieldIsRefusedAndTheDialogStaysOpen()
	{
		Project p = start();
		Task dig = p.Tasks.Add("Dig");
		PBApp.MSPApp.SelectedItem = dig.Assignments.Add(dig.ID, resource(p, "V1", "Vol", material).ID);
		string error = null;
		bool closed = false, closedByOk = false;

		Dialogs.Run(() => ribbon.OnAction("CreateColumn"), f =>
		{
			// The FormClosed flag shows whether OK closed the dialog. If it is still open, Cancel
			// closes it so that the run can finish.
			f.FormClosed += (s, e) => closed = true;
			Dialogs.Find<ComboBox>(f, "dataTypeCombo").SelectedIndex = 0;
			Dialogs.Click(f, "OK");
			// The field combo is never set, so OK must put the field-not-selected error beside it.
			error = SchemaTests.Error(f, Dialogs.Find<ComboBox>(f, "fieldCombo"));
			closedByOk = closed;
			if (!closed)
				Dialogs.Find<Button>(f, "cancelButton").PerformClick();
		});

		Assert.False(closedByOk);
		Assert.Equal(text("Edit_FieldNotSelected"), error);
	}

	[Fact]
	public void AddColumnsToTableAddsOnlyTheFieldsTheTableLacks()
	{
		Project p = start(column("Volume", number1, "Vol", ColumnIdentificationModes.ByGroup, ColumnDirections.AssignmentToTask, AssignmentDataTypes.Work),
			column("Done", number2, "W", ColumnIdentificationModes.ByCode, ColumnDirections.TaskToAssignment, AssignmentDataTypes.ActualWork));
		Table table = p.TaskTables.Cast<Table>().Single(t => t.Name == p.CurrentTable);
		// The table already shows the first field, and that field has a custom name. Adding
		// columns must leave both the field and its name alone.
		table.TableFields.Add((PjField)number1);
		PBApp.MSPApp.CustomFieldRename((PjCustomField)number1, "Mine");
		int before = table.TableFields.Count;

		Dialogs.Run(() => ribbon.OnAction("AddColumnsToTable"), f => { Dialogs.Click(f, "Выбрать все"); Dialogs.Click(f, "OK"); });

		// Select all covers both columns, but only the missing field is added, at the end of the
		// table, and it takes the column's title as its custom name.
		Assert.Equal(before + 1, table.TableFields.Count);
		Assert.Equal((PjField)number2, table.TableFields.Cast<TableField>().Last().Field);
		Assert.Equal("Mine", PBApp.MSPApp.CustomFieldGetName((PjCustomField)number1));
		Assert.Equal("Done", PBApp.MSPApp.CustomFieldGetName((PjCustomField)number2));
	}
}
