/*
 * Lists the exchange schemas held by ExchangeSchemasManager and lets the user create, edit, copy
 * and delete them. Each change goes to the manager first and is written with SaveSchemas, then the
 * same object is added to or removed from the sorted ListBox, so the list is never reloaded after
 * the constructor fills it. Create and edit open FrmSchemaSettings modally with the project
 * application and project passed through. The window size is kept in the settings: it is restored
 * when the form is shown and stored when it closes.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExcelExchange.Schema;

namespace ProjectCommunicator.ExcelExchange
{
	public partial class FrmManageSchemas : Form
	{
		private Microsoft.Office.Interop.MSProject.Application projectApp;
		private Microsoft.Office.Interop.MSProject.Project proj;

		//
		// Constructors and destructors
		// 
		public FrmManageSchemas(Microsoft.Office.Interop.MSProject.Application projectApp, Microsoft.Office.Interop.MSProject.Project proj)
		{
			InitializeComponent();

			helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";
			// fillSchemaList reads only the manager, so it can run before the project references
			// are stored.
			fillSchemaList();
			this.projectApp = projectApp;
			this.proj = proj;
		}

		/// <summary>
		/// Naplní seznam jména schémat.
		/// </summary>
		private void fillSchemaList()
		{
			schemasList.Items.Clear();
			foreach (ExchangeSchema schema in ExchangeSchemasManager.Schemas)
			{
				schemasList.Items.Add(schema);
			}
		}

		//
		// Events
		//

		private void createButton_Click(object sender, EventArgs e)
		{
			// The new schema is added and saved only when the settings dialog returns OK; if it is
			// cancelled, the schema is dropped with the dialog.
			ExchangeSchema schema = new ExchangeSchema();
			using (FrmSchemaSettings schemaSettings = new FrmSchemaSettings(schema, projectApp, proj))
			{
				if (schemaSettings.ShowDialog() == DialogResult.OK)
				{
					ExchangeSchemasManager.AddSchema(schema);
					ExchangeSchemasManager.SaveSchemas();
					// The ListBox is Sorted, so Add places the new schema by its display text
					// rather than at the end.
					schemasList.Items.Add(schema);
					schemasList.Invalidate();
				}
			}
		}

		/// <summary>
		/// Edit, delete and copy all work on SelectedItem, so they are enabled exactly when an item
		/// is selected.
		/// </summary>
		private void schemasList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(schemasList.SelectedItem == null)
			{
				editButton.Enabled = false;
				deleteButton.Enabled = false;
				copyButton.Enabled = false;
			}
			else
			{
				editButton.Enabled = true;
				deleteButton.Enabled = true;
				copyButton.Enabled = true;
			}
		}

		/// <summary>
		/// The dialog edits a clone, so a cancelled dialog leaves the stored schema untouched. The
		/// Guid is read from the original before the dialog opens so that ReplaceSchema targets the
		/// stored entry.
		/// </summary>
		private void editSelected()
		{
			int idx = schemasList.SelectedIndex;
			ExchangeSchema old = (ExchangeSchema)schemasList.SelectedItem;
			if (old != null)
			{
				Guid guid = old.Guid;
				ExchangeSchema edit = ExchangeSchemasManager.CloneSchema(old);
				using (FrmSchemaSettings frm = new FrmSchemaSettings(edit, projectApp, proj))
				{
					if(frm.ShowDialog() == DialogResult.OK)
					{
						ExchangeSchemasManager.ReplaceSchema(guid, edit);
						ExchangeSchemasManager.SaveSchemas();
						// The index was read before the dialog opened; the list is modal-owned, so
						// it still points to the edited row. The edit is added again so the sorted
						// list puts it in the place of its name.
						schemasList.Items.RemoveAt(idx);
						schemasList.Items.Add(edit);
						schemasList.SelectedItem = edit;
						schemasList.Invalidate();
					}
				}
			}
		}
		private void schemasList_DoubleClick(object sender, EventArgs e)
		{
			editSelected();
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			editSelected();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			// After the user confirms, the row is removed from the list first, then from the
			// manager, and the change is saved.
			if(schemasList.SelectedItem != null)
			{
				if (MessageBox.Show(TxtExcel.FMS_SchemaDelete, TxtExcel.FMS_SchemaDelete_Hdr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					int idx = schemasList.SelectedIndex;
					ExchangeSchema schema = (ExchangeSchema)schemasList.SelectedItem;
					schemasList.Items.RemoveAt(idx);
					schemasList.Invalidate();
					ExchangeSchemasManager.DeleteSchema(schema);
					ExchangeSchemasManager.SaveSchemas();
				}
			}
		}

		private void copyButton_Click(object sender, EventArgs e)
		{
			ExchangeSchema orig = (ExchangeSchema)schemasList.SelectedItem;
			if(orig != null)
			{
				ExchangeSchema schema = ExchangeSchemasManager.CloneSchema(orig);
				// The copy is not opened in the dialog. It is saved at once under a new name: for
				// example, "Costs" becomes "Costs " followed by TxtExcel.Copy.
				schema.Name = schema.Name + " " + TxtExcel.Copy;

				ExchangeSchemasManager.AddSchema(schema);
				ExchangeSchemasManager.SaveSchemas();
				schemasList.Items.Add(schema);
				schemasList.Invalidate();
			}
		}

		private void FrmManageSchemas_Shown(object sender, EventArgs e)
		{
			// The Location bound in the designer is applied first and then corrected by
			// FixWindowLocation. The saved size is applied after that.
			PBApp.FixWindowLocation(this);
			Size = Properties.Settings.Default.ManageSchemasSize;
		}

		private void FrmManageSchemas_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only the size is stored here; the designer binding writes Location to the settings
			// each time it changes.
			Properties.Settings.Default.ManageSchemasSize = Size;
		}

		private void FrmManageSchemas_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Raising HelpRequested lets helpProvider1 open the help file. Cancel stops the
			// default context-help cursor.
			this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point()));
			e.Cancel = true;
		}
	}
}
