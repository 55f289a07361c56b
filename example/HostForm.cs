// The host example's window: the ribbon's buttons, the view and table choice, and the sheet of the
// current view (tasks with their assignments below them, or resources). The selected cell is the
// stand-in's active cell; edited cells are written back through SetField.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MSP = Microsoft.Office.Interop.MSProject;

class HostForm : Form
{
	/// <summary>
	/// Fixed columns for resource views. Fill uses them whenever the current view's Type is
	/// pjResourceItem, while task views take their columns from the current task table.
	/// </summary>
	static readonly MSP.PjField[] resourceColumns = { MSP.PjField.pjResourceName, MSP.PjField.pjResourceCode, MSP.PjField.pjResourceGroup,
		MSP.PjField.pjResourceType, MSP.PjField.pjResourceEmailAddress, MSP.PjField.pjResourceStandardRate, MSP.PjField.pjResourceMaterialLabel };

	readonly MSP.Application app;
	readonly DataGridView sheet = new DataGridView { Dock = DockStyle.Fill, AllowUserToDeleteRows = false, RowHeadersVisible = false };
	readonly ComboBox views = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
	readonly ComboBox tables = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
	/// <summary>
	/// True while Fill resets the two combo boxes. Setting DataSource and SelectedItem raises
	/// SelectedIndexChanged, and without this guard the handlers would call ViewApply or TableApply
	/// and Fill again from inside Fill.
	/// </summary>
	bool filling;

	public HostForm(MSP.Application app, ProjectCommunicator.MainRibbon ribbon)
	{
		this.app = app;
		Text = "Microsoft Project (stand-in) - " + app.ActiveProject.Name;
		Size = new Size(1100, 650);
		var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
		// Every button element of the ribbon XML, at any depth, becomes a button. Clicking it
		// calls OnAction with the element's id, then redraws, because the action may have changed
		// the project.
		foreach (XElement b in XElement.Parse(ribbon.GetCustomUI()).Descendants().Where(e => e.Name.LocalName == "button"))
		{
			string id = (string)b.Attribute("id");
			var button = new Button { Text = (string)b.Attribute("label"), AutoSize = true };
			// id is declared inside the loop, so each lambda keeps its own button's id.
			button.Click += (s, e) => { ribbon.OnAction(id); Fill(); };
			bar.Controls.Add(button);
		}
		bar.Controls.Add(views);
		bar.Controls.Add(tables);
		views.SelectedIndexChanged += (s, e) => { if (!filling) { app.ViewApply(views.SelectedItem); Fill(); } };
		tables.SelectedIndexChanged += (s, e) => { if (!filling) { app.TableApply(tables.SelectedItem); Fill(); } };
		// A row's Tag is its Task, Assignment or Resource, so selecting a cell selects that item.
		// With no current row, the selection is cleared to null.
		sheet.CurrentCellChanged += (s, e) => app.SelectedItem = sheet.CurrentRow == null ? null : sheet.CurrentRow.Tag;
		sheet.CellEndEdit += (s, e) => write(sheet.Rows[e.RowIndex], e.ColumnIndex);
		Controls.Add(sheet);
		Controls.Add(bar);
		Fill();
	}

	bool resourceView
	{
		// Finds the view whose name equals CurrentView. First throws if no view has that name.
		get { return app.ActiveProject.Views.Cast<MSP.View>().First(v => v.Name == app.ActiveProject.CurrentView).Type == MSP.PjItemType.pjResourceItem; }
	}

	void Fill()
	{
		MSP.Project p = app.ActiveProject;
		filling = true;
		views.DataSource = p.Views.Cast<MSP.View>().Select(v => v.Name).ToList();
		views.SelectedItem = p.CurrentView;
		tables.DataSource = p.TaskTables.Cast<MSP.Table>().Select(t => t.Name).ToList();
		tables.SelectedItem = p.CurrentTable;
		filling = false;
		// The old rows and columns are dropped because the next view or table can have other
		// columns.
		sheet.Rows.Clear();
		sheet.Columns.Clear();
		// The ID column always comes first and is read-only; add puts each item's id into it.
		sheet.Columns.Add("ID", "ID");
		sheet.Columns[0].ReadOnly = true;
		var fields = resourceView ? resourceColumns
			: p.TaskTables.Cast<MSP.Table>().First(t => t.Name == p.CurrentTable).TableFields.Cast<MSP.TableField>().Select(f => f.Field).ToArray();
		foreach (MSP.PjField f in fields)
			sheet.Columns[sheet.Columns.Add(((int)f).ToString(), app.CustomFieldGetName(f) ?? app.FieldConstantToFieldName(f))].Tag = f;
		if (resourceView)
			foreach (MSP.Resource r in p.Resources)
				add(r, r.ID, fields.Select(r.GetField));
		else
			foreach (MSP.Task t in p.Tasks)
			{
				// A task name is indented four spaces per outline level below one, so level 1 has
				// no indent and level 3 has 8 spaces. An assignment is indented 4 × level, one
				// step deeper than its task: a level 1 task's assignment gets 4 spaces.
				add(t, t.ID, fields.Select(f => f == MSP.PjField.pjTaskName ? new string(' ', 4 * t.OutlineLevel - 4) + t.Name : t.GetField(f)));
				foreach (MSP.Assignment a in t.Assignments)
					add(a, null, fields.Select(f => f == MSP.PjField.pjTaskName ? new string(' ', 4 * t.OutlineLevel) + a.ResourceName : assignmentValue(a, f)));
			}
	}

	void add(object item, int? id, System.Collections.Generic.IEnumerable<string> values)
	{
		// The first cell holds the id, which is null and so blank for assignment rows. The field
		// values follow in column order.
		int row = sheet.Rows.Add(new object[] { id }.Concat(values).ToArray());
		sheet.Rows[row].Tag = item;
		// Assignment rows cannot be edited, because write handles only tasks and resources.
		sheet.Rows[row].ReadOnly = item is MSP.Assignment;
	}

	static string assignmentValue(MSP.Assignment a, MSP.PjField f)
	{
		// The task field is mapped to an Assignment property by dropping "pjTask", so pjTaskWork
		// gives Work. With no such property the value is null, and Convert.ToString turns that
		// into empty text.
		var property = typeof(MSP.Assignment).GetProperty(f.ToString().Replace("pjTask", string.Empty));
		object value = property == null ? null : property.GetValue(a, null);
		// The work of a work resource is held in minutes and shown in hours, so 480 gives "8 hrs".
		// Every other value is plain text.
		return value is double && f.ToString().EndsWith("Work") && a.ResourceType == MSP.PjResourceTypes.pjResourceTypeWork
			? (double)value / 60 + " hrs" : Convert.ToString(value);
	}

	/// <summary>An edited cell of a task or resource is written back; a new row adds a task or resource.</summary>
	void write(DataGridViewRow row, int column)
	{
		var field = (MSP.PjField)sheet.Columns[column].Tag;
		string text = Convert.ToString(row.Cells[column].Value) ?? string.Empty;
		// A row without a Tag is the new row the user typed into. An empty-named task or resource
		// is created first, and the edited field is then set on it.
		if (row.Tag == null)
			row.Tag = resourceView ? (object)app.ActiveProject.Resources.Add(string.Empty) : app.ActiveProject.Tasks.Add(string.Empty);
		try
		{
			if (row.Tag is MSP.Task)
				((MSP.Task)row.Tag).SetField(field, text.Trim());
			else
				((MSP.Resource)row.Tag).SetField(field, text);
		}
		catch (Exception ex)
		{
			// A rejected value is reported only. The Fill below still runs and redraws the cell
			// from the project, so the rejected edit disappears.
			MessageBox.Show(ex.Message, Text);
		}
		// Deferred with BeginInvoke because Fill clears the rows and columns of the grid that is
		// still raising CellEndEdit.
		BeginInvoke((Action)Fill);
	}
}
