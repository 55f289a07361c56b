/*
 * Dialog that lists the schemas held by ExchangeSchemasManager and lets the user create, edit,
 * copy and delete them. Each change goes to the manager first, is saved at once and is then
 * mirrored in the list box. The list positions must stay in the manager's order, because edit and
 * delete pass the list index straight to it. Editing works on a clone, so cancelling the settings
 * dialog leaves the stored schema untouched.
 */
using System;
using System.Windows.Forms;

namespace ProjectCommunicator
{
	public partial class FrmManageSchemas : Form
	{
		/// <summary>
		/// The Project application and project are only passed on to the schema settings dialog.
		/// </summary>
		Microsoft.Office.Interop.MSProject.Application projectApp;
		Microsoft.Office.Interop.MSProject.Project proj;

		public FrmManageSchemas(Microsoft.Office.Interop.MSProject.Application projectApp, Microsoft.Office.Interop.MSProject.Project proj)
		{
			InitializeComponent();
			fillSchemaList();

			this.projectApp = projectApp;
			this.proj = proj;
		}

		private void fillSchemaList()
		{
			// Clearing first lets the fill be repeated; items are the schema objects themselves,
			// shown by ExchangeSchema.ToString.
			schemasList.Items.Clear();
			foreach (ExchangeSchema.ExchangeSchema s in ExchangeSchemasManager.Schemas)
			{
				schemasList.Items.Add(s);
			}
		}

		private void createButton_Click(object sender, EventArgs e)
		{
			ExchangeSchema.ExchangeSchema s = new ExchangeSchema.ExchangeSchema();
			using (FrmSchemaSettings f = new FrmSchemaSettings(s, projectApp, proj))
			{
				// The new schema reaches the manager only on OK; on cancel it is discarded.
				if (f.ShowDialog() == DialogResult.OK)
				{
					ExchangeSchemasManager.AddSchema(s);
					ExchangeSchemasManager.SaveSchemas();
					schemasList.Items.Add(s);
					schemasList.Invalidate();
				}
			}
		}

		private void schemasList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Edit, delete and copy need a selection.
			if (schemasList.SelectedItem == null)
			{
				editButton.Enabled = false;
				deleteButton.Enabled = false;
				copyButton.Enabled = false;
				return;
			}

			editButton.Enabled = true;
			deleteButton.Enabled = true;
			copyButton.Enabled = true;
		}

		private void editSelected()
		{
			// The index is captured before the dialog opens so that the replacement goes back to
			// the same position.
			int index = schemasList.SelectedIndex;
			ExchangeSchema.ExchangeSchema s = schemasList.SelectedItem as ExchangeSchema.ExchangeSchema;
			if (s != null)
			{
				ExchangeSchema.ExchangeSchema copy = ExchangeSchemasManager.CloneSchema(s);
				using (FrmSchemaSettings f = new FrmSchemaSettings(copy, projectApp, proj))
				{
					if (f.ShowDialog() == DialogResult.OK)
					{
						ExchangeSchemasManager.ReplaceSchema(index, copy);
						ExchangeSchemasManager.SaveSchemas();
						// Assigning a new object to the slot refreshes the displayed text from the
						// edited copy.
						schemasList.Items[index] = copy;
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
			if (schemasList.SelectedItem != null)
				if (MessageBox.Show("Вы уверены, что хотите удалить выбранную схему?", "Вы уверены?",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					int index = schemasList.SelectedIndex;
					// Removing by the same index from the manager and the list keeps the two
					// aligned.
					ExchangeSchemasManager.DeleteSchema(index);
					ExchangeSchemasManager.SaveSchemas();
					schemasList.Items.RemoveAt(index);
					schemasList.Invalidate();
				}
		}

		private void copyButton_Click(object sender, EventArgs e)
		{
			ExchangeSchema.ExchangeSchema s = schemasList.SelectedItem as ExchangeSchema.ExchangeSchema;
			if (s != null)
			{
				ExchangeSchema.ExchangeSchema copy = ExchangeSchemasManager.CloneSchema(s);
				// Unlike create, the copy is added without opening the settings dialog; names are
				// not checked for uniqueness, so copying twice gives two schemas with the same
				// name.
				copy.Name += " копия";
				ExchangeSchemasManager.AddSchema(copy);
				ExchangeSchemasManager.SaveSchemas();
				schemasList.Items.Add(copy);
				schemasList.Invalidate();
			}
		}

		private void FrmManageSchemas_Shown(object sender, EventArgs e)
		{
			PBApp.FixWindowLocation(this);
		}
	}
}
