/*
 * Dialog that lists the configured resource columns and lets the user add, edit and remove them.
 * Every change goes straight to SettingsManager.Settings and is saved to disk with
 * SettingsManager.Save. showColumns then rebuilds the grid from the settings. Grid rows are
 * created in the same order as Settings.Columns, so a selected row index is used directly as the
 * settings index. The ResourceManager passed in resolves resource codes to names and is handed on
 * to the edit dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProjectCommunicator.ResColumns
{
    internal partial class FrmColumnsList : Form
    {
        private ResourceManager rm;

        public FrmColumnsList(ResourceManager rm)
        {
            InitializeComponent();
            helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";
            this.rm = rm;
            showColumns();
        }

        private void showColumns()
        {
            columnsGridView.Rows.Clear();
            foreach (ColumnProperties col in SettingsManager.Settings.Columns)
            {
                DataGridViewRow dr = new DataGridViewRow();

                Galnevik.MSProjectHelper.ClientField fieldInfo = Galnevik.MSProjectHelper.TaskHelper.GetFieldInfo(col.PjFieldId);
                // Field text is the field's ToString value, or its LocalName when the field alias
                // equals the column title; it stays empty when GetFieldInfo finds nothing.
                string fieldName = string.Empty;
                if (fieldInfo != null)
                {
                    fieldInfo.PopulateAlias(PBApp.MSPApp);
                    fieldName = fieldInfo.ToString();
                    if (fieldInfo.Alias == col.Title)
                    {
                        fieldName = fieldInfo.LocalName;
                    }
                }

                string resName;
                // Code columns show the code plus the resolved resource name in brackets, or the
                // ResNameTemplate text when no resource has that code; group columns show the
                // group id as is.
                if (col.IdentificationMode == ColumnIdentificationModes.ByCode)
                {
                    Microsoft.Office.Interop.MSProject.Resource r = rm.FindResource(col.ResourceId);       
                    resName = col.ResourceId + (r == null ? TxtResColumns.ResNameTemplate : " [" + r.Name + "]");
                }
                else
                {
                    resName = col.ResourceId;
                }

                string direction = col.Direction == ColumnDirections.AssignmentToTask
                    ? TxtResColumns.AssignmentToColumn
                    : TxtResColumns.ColumnToAssignment;

                dr.CreateCells(columnsGridView, new object[] { col.Title, fieldName, resName, 
                                            direction, ColumnProperties.AssignmentDataTypeToString(col.AssignmentDataType)});

                columnsGridView.Rows.Add(dr);
            }

            columnsGridView.AutoResizeColumns();
            // Leaves no row selected after a rebuild; columnsGridView_SelectionChanged enables
            // Edit and Remove only while a row is selected.
            columnsGridView.ClearSelection();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // The dialog fills cp in place; it is added and saved only after OK.
            ColumnProperties cp = new ColumnProperties();
            using (FrmEditColumn dlg = new FrmEditColumn(cp, SettingsManager.Settings.Columns, rm))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    SettingsManager.Settings.AddColumn(cp);
                    SettingsManager.Save();
                    showColumns();
                }
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            // The row index doubles as the settings index because showColumns adds rows in
            // Settings.Columns order.
            int id = columnsGridView.SelectedRows[0].Index;
            // Editing a clone means a cancelled dialog leaves the stored column unchanged; on OK
            // the clone replaces the entry at the same index.
            ColumnProperties cp = SettingsManager.Settings.Columns[id].Clone();

            using (FrmEditColumn dlg = new FrmEditColumn(cp, SettingsManager.Settings.Columns, rm))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    SettingsManager.Settings.ReplaceColumn(id, cp);
                    SettingsManager.Save();
                    showColumns();
                }
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(TxtResColumns.Delete_ColumnPrompt, TxtResColumns.Delete_ColumnTitle, MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                int index = columnsGridView.SelectedRows[0].Index;
                SettingsManager.Settings.DeleteColumn(index);
                SettingsManager.Save();
                showColumns();
            }
        }

        private void columnsGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (columnsGridView.SelectedRows.Count > 0)
            {
                editButton.Enabled = true;
                removeButton.Enabled = true;
            }
            else
            {
                editButton.Enabled = false;
                removeButton.Enabled = false;
            }
        }

        private void FrmColumnsList_Shown(object sender, EventArgs e)
        {
            // Location is bound to ColumnsListLocation by the designer. FixWindowLocation adjusts
            // it here, then the saved size is restored; FormClosing stores the size back.
            PBApp.FixWindowLocation(this);
            Size = Properties.Settings.Default.ColumnsListSize;
        }

        private void FrmColumnsList_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.ColumnsListSize = Size;
        }

        private void FrmColumnsList_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Raises HelpRequested so helpProvider1 opens the help file, and cancels the default
            // handling of the title-bar Help button.
            OnHelpRequested(new HelpEventArgs(new Point()));
            e.Cancel = true;
        }
    }
}
