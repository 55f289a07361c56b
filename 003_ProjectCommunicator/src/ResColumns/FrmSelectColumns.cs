/*
 * Dialog that shows every configured column, unchecked, in a checked list and returns the ones the
 * user checks. The list items are the ColumnProperties instances from SettingsManager.Settings,
 * displayed by their ToString title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProjectCommunicator.ResColumns
{
    public partial class FrmSelectColumns : Form
    {
        private List<ColumnProperties> columns;
        
        public FrmSelectColumns()
        {
            InitializeComponent();
            helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";
            columns = new List<ColumnProperties>();

            foreach (ColumnProperties c in SettingsManager.Settings.Columns)
            {
                columnsListBox.Items.Add(c, false);
            }
        }

        /// <summary>
        /// Holds the same ColumnProperties instances as the settings, not clones; stays empty if
        /// the dialog is cancelled.
        /// </summary>
        public List<ColumnProperties> Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Runs on the OK click before the dialog closes with DialogResult.OK, collecting the
        /// checked items in list order.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            foreach (ColumnProperties c in columnsListBox.CheckedItems)
            {
                columns.Add(c);
            }
        }

        /// <summary>
        /// Checks every item; uncheckButton_Click clears every item the same way.
        /// </summary>
        private void checkButton_Click(object sender, EventArgs e) {
            for (int i = 0; i < columnsListBox.Items.Count; i++) {
                columnsListBox.SetItemChecked(i, true);
            }
        }

        private void uncheckButton_Click(object sender, EventArgs e) {
            for (int i = 0; i < columnsListBox.Items.Count; i++) {
                columnsListBox.SetItemChecked(i, false);
            }
        }

      private void FrmSelectColumns_HelpButtonClicked(object sender, CancelEventArgs e)
      {
         OnHelpRequested(new HelpEventArgs(new Point()));
         e.Cancel = true;
      }

    }
}
