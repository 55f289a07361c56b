/*
 * Edits one resource column's settings in a modal dialog. The constructor fills the field,
 * resource, data type and direction controls from the passed ColumnProperties, leaving out fields
 * that other columns in the list already use. The two identification radios share resourceCombo,
 * and each one refills it from the ResourceManager with group names or resource codes. On OK,
 * okButton_Click checks every input and writes the chosen values back into the same
 * ColumnProperties object. It then rejects incompatible direction and data type pairs and
 * duplicates among the other columns, and reports the outcome through DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;
using Project = Microsoft.Office.Interop.MSProject.Project;

namespace ProjectCommunicator.ResColumns
{
    internal partial class FrmEditColumn : Form
    {
        /// <summary>
        /// The column being edited; okButton_Click writes the user's choices straight into this
        /// object, so the caller sees them through its own reference.
        /// </summary>
        private ColumnProperties column;
        /// <summary>
        /// Other configured columns, used to hide fields already in use and to detect clashing
        /// task-to-assignment columns.
        /// </summary>
        private List<ColumnProperties> existingColumns;
        /// <summary>
        /// Source of group names, resource codes and resource lookups for resourceCombo.
        /// </summary>
        private ResourceManager rm;

        public FrmEditColumn(ColumnProperties editedColumn, List<ColumnProperties> existingColumns, ResourceManager rm)
        {
            InitializeComponent();

            // The help path is built by plain concatenation, so PBApp.Folder has to end with a
            // path separator for the file to be found.
            helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";

            column = editedColumn;
            this.existingColumns = existingColumns;
            this.rm = rm;
            titleTextBox.Text = editedColumn.Title;

            // Candidate fields are enterprise fields plus text fields that are either enterprise
            // fields or have a constant name starting with pjTaskText.
            List<ClientField> enterpriseFields = TaskHelper.GetFieldList(FieldDataTypeEnum.Enterprise, false);
            enterpriseFields.AddRange(TaskHelper.GetFieldList(FieldDataTypeEnum.Text, false).Where(f => f.Enterprise || f.ConstantName.StartsWith("pjTaskText")));
            foreach (ClientField field in enterpriseFields)
            {
                // A field is offered only when no other column uses it, except the edited column's
                // own field, which stays listed so it can be shown as selected.
                if (!existingColumns.Exists(c => c.PjFieldId == field.FieldId) || editedColumn.PjFieldId == field.FieldId)
                {
                    field.PopulateAlias(PBApp.MSPApp);
                    fieldCombo.Items.Add(field);
                    if (editedColumn.PjFieldId == field.FieldId)
                    {
                        // Setting SelectedItem raises fieldCombo_SelectedIndexChanged, which fills
                        // a blank title from the field's alias; the title was already set above,
                        // so a stored title is kept.
                        fieldCombo.SelectedItem = field;
                    }
                }
            }

            // Checking a radio raises its CheckedChanged handler, which fills resourceCombo. The
            // Text assignment below must follow, because Items.Clear in that handler can reset the box.
            if (editedColumn.IdentificationMode == ColumnIdentificationModes.ByCode)
            {
                byCodeRadio.Checked = true;
            }
            else
            {
                byGroupRadio.Checked = true;
            }
            // resourceCombo keeps its default editable style, so a stored ResourceId that is not
            // in the refilled list still appears as typed text.
            resourceCombo.Text = editedColumn.ResourceId;
            // Builds one entry per AssignmentDataTypes value, labelled through
            // ColumnProperties.AssignmentDataTypeToString; if the column's type matches none, the
            // combo stays unselected and OK flags it.
            var types = ((AssignmentDataTypes[])Enum.GetValues(typeof(AssignmentDataTypes)))
                .Select(t => new AssignmentDataType { Id = t, Name = ColumnProperties.AssignmentDataTypeToString(t) })
                .ToArray();
            foreach (AssignmentDataType type in types)
            {
                dataTypeCombo.Items.Add(type);
                if (editedColumn.AssignmentDataType == type.Id)
                {
                    dataTypeCombo.SelectedItem = type;
                }
            }
            // Any direction other than AssignmentToTask checks taskToAssnRadio, so the dialog
            // opens with one direction checked.
            if (editedColumn.Direction == ColumnDirections.AssignmentToTask)
            {
                assnToTaskRadio.Checked = true;
            }
            else
            {
                taskToAssnRadio.Checked = true;
            }
        }

        /// <summary>
        /// Pairs a data type with its display label; ToString returns the label, which is the text
        /// the combo shows.
        /// </summary>
        struct AssignmentDataType
        {
            public AssignmentDataTypes Id;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// The title is filled only when it is blank or whitespace, so a title the user typed is
        /// never overwritten; a null alias gives an empty title.
        /// </summary>
        private void fieldCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (fieldCombo.SelectedItem != null && titleTextBox.Text.Trim() == string.Empty)
            {
                ClientField currentField = (ClientField)fieldCombo.SelectedItem;
                titleTextBox.Text = currentField.Alias == null ? string.Empty : currentField.Alias;
            }
        }

        /// <summary>
        /// Runs on both checking and unchecking; the Checked test makes only the newly checked
        /// radio refill the shared list, here with plain group names.
        /// </summary>
        private void byGroupRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (byGroupRadio.Checked)
            {
                identificationModeLabel.Text = TxtResColumns.Edit_GroupTitle;
                resourceCombo.Items.Clear();
                foreach (string s in rm.GetGroups())
                {
                    resourceCombo.Items.Add(s);
                }
            }
        }

        /// <summary>
        /// Each code is shown with its resource name when FindResource finds one; a code with no
        /// matching resource shows just the code.
        /// </summary>
        private void byCodeRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (byCodeRadio.Checked)
            {
                identificationModeLabel.Text = TxtResColumns.Edit_CodeTitle;
                resourceCombo.Items.Clear();
                foreach (string s in rm.GetCodes())
                {
                    var resource = rm.FindResource(s);
                    resourceCombo.Items.Add(new ResCode { Code = s, Name = resource == null ? null : resource.Name });
                }
            }
        }

        /// <summary>
        /// Only code mode needs this, since group items are plain strings whose display text
        /// already equals the value to store.
        /// </summary>
        private void resourceCombo_TextChanged(object sender, EventArgs e)
        {
            if (byCodeRadio.Checked && resourceCombo.SelectedItem != null)
            {
                // An innocuous operation like resourceCombo.Text = ""! Used to make the typed-in text reappear after the dropdown disappears.
                // http://social.msdn.microsoft.com/Forums/windows/en-US/b47d02d3-6f3c-45c4-8a51-5e1f18ca06c2/textchanged-event-fire-issue?forum=netfxbcl
                
                var selectedCode = (ResCode)resourceCombo.SelectedItem;
                // Selecting an item puts its ToString text ("R01 [Welder]") into the box. The
                // deferred reset leaves only the code ("R01"), so the saved ResourceId is the bare
                // code.
                BeginInvoke(new MethodInvoker(() => { resourceCombo.Text = selectedCode.Code; }));
            }
        }

        /// <summary>
        /// A code with its resource name, displayed for example as Code "C7" and Name "Crane"
        /// giving "C7 [Crane]", or just "C7" when Name is null.
        /// </summary>
        struct ResCode
        {
            public string Code;
            public string Name;

            public override string ToString()
            {
                return Code + (Name == null ? string.Empty : " [" + Name + "]");
            }
        }

        /// <summary>
        /// Each check sets or clears its own ErrorProvider icon and lowers result to None on
        /// failure; None keeps the dialog open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult result = DialogResult.OK;
            if (fieldCombo.SelectedItem == null)
            {
                formErrors.SetError(fieldCombo, TxtResColumns.Edit_FieldNotSelected);
                result = DialogResult.None;
            }
            else
            {
                formErrors.SetError(fieldCombo, string.Empty);
            }
            if (dataTypeCombo.SelectedItem == null)
            {
                formErrors.SetError(dataTypeCombo, TxtResColumns.Edit_DataTypeNotSelected);
                result = DialogResult.None;
            }
            else
            {
                formErrors.SetError(dataTypeCombo, string.Empty);
            }
            if (!byCodeRadio.Checked && !byGroupRadio.Checked)
            {
                formErrors.SetError(identificationModeGroup, TxtResColumns.Edit_IdModeNotSelected);
                result = DialogResult.None;
            }
            else
            {
                formErrors.SetError(identificationModeGroup, string.Empty);
                // The resource entry is checked only once an identification mode is chosen; text
                // made only of spaces counts as empty.
                if (resourceCombo.Text.Trim() == string.Empty)
                {
                    formErrors.SetError(resourceCombo, TxtResColumns.Edit_EnterResource);
                    result = DialogResult.None;
                }
                else
                {
                    formErrors.SetError(resourceCombo, string.Empty);
                }
            }
            if (!assnToTaskRadio.Checked && !taskToAssnRadio.Checked)
            {
                formErrors.SetError(directionGroup, TxtResColumns.Edit_SelectDirection);
                result = DialogResult.None;
            }
            else
            {
                formErrors.SetError(directionGroup, string.Empty);
            }
            // The form closes with OK only when no check set None. The earlier checks all run
            // first, so every missing input is flagged at once.
            if (result != DialogResult.None)
            {
                column.Title = titleTextBox.Text;
                column.FieldId = (int)((Galnevik.MSProjectHelper.ClientField)fieldCombo.SelectedItem).FieldId;
                column.IdentificationMode = byCodeRadio.Checked ? ColumnIdentificationModes.ByCode : ColumnIdentificationModes.ByGroup;
                column.ResourceId = resourceCombo.Text;
                column.AssignmentDataType = ((AssignmentDataType)dataTypeCombo.SelectedItem).Id;
                column.Direction = assnToTaskRadio.Checked ? ColumnDirections.AssignmentToTask : ColumnDirections.TaskToAssignment;
                // The task-to-assignment direction rejects Cost, ActualCost, MaterialLabel and
                // WorkUntilStatusDate, and the message is shown on both the data type combo and
                // the direction group.
                if (column.Direction == ColumnDirections.TaskToAssignment &&
                    (column.AssignmentDataType == AssignmentDataTypes.Cost ||
                     column.AssignmentDataType == AssignmentDataTypes.ActualCost ||
                     column.AssignmentDataType == AssignmentDataTypes.MaterialLabel ||
                     column.AssignmentDataType == AssignmentDataTypes.WorkUntilStatusDate))
                {
                    result = DialogResult.None;
                    formErrors.SetError(dataTypeCombo, TxtResColumns.Edit_DirectionIncompatibleDataType);
                    formErrors.SetError(directionGroup, TxtResColumns.Edit_DirectionIncompatibleDataType);
                }
                else
                {
                    formErrors.SetError(dataTypeCombo, string.Empty);
                    formErrors.SetError(directionGroup, string.Empty);
                }
                if (result != DialogResult.None)
                {
                    // Two task-to-assignment columns clash when they share mode, ResourceId and
                    // data type but point at different fields; a column with the same field is not
                    // counted. For example, an existing ByCode "C7" Work column blocks a new
                    // ByCode "C7" Work column on another field.
                    if (column.Direction == ColumnDirections.TaskToAssignment && existingColumns.Count(c => c.Direction == ColumnDirections.TaskToAssignment &&
                        c.IdentificationMode == column.IdentificationMode && c.ResourceId == column.ResourceId &&
                        c.AssignmentDataType == column.AssignmentDataType && c.PjFieldId != column.PjFieldId) > 0)
                    {
                        result = DialogResult.None;
                        formErrors.SetError(identificationModeGroup, TxtResColumns.Edit_DuplicateColumn);
                        formErrors.SetError(dataTypeCombo, TxtResColumns.Edit_DuplicateColumn);
                        formErrors.SetError(directionGroup, TxtResColumns.Edit_DuplicateColumn);
                        return;
                    }
                    // Work and ActualWork for the same mode and resource may not both be
                    // task-to-assignment columns on different fields; an existing Work column for
                    // group "G1" blocks a new ActualWork column for "G1", and the reverse.
                    if (column.Direction == ColumnDirections.TaskToAssignment && existingColumns.Count(c => c.Direction == ColumnDirections.TaskToAssignment &&
                        c.IdentificationMode == column.IdentificationMode && c.ResourceId == column.ResourceId &&
                        ((c.AssignmentDataType == AssignmentDataTypes.ActualWork && column.AssignmentDataType == AssignmentDataTypes.Work) ||
                        (c.AssignmentDataType == AssignmentDataTypes.Work && column.AssignmentDataType == AssignmentDataTypes.ActualWork)) &&
                        c.PjFieldId != column.PjFieldId) > 0)
                    {
                        result = DialogResult.None;
                        formErrors.SetError(identificationModeGroup, TxtResColumns.Edit_PlannedActualWorkSimultaneous);
                        formErrors.SetError(dataTypeCombo, TxtResColumns.Edit_PlannedActualWorkSimultaneous);
                        formErrors.SetError(directionGroup, TxtResColumns.Edit_PlannedActualWorkSimultaneous);
                        return;
                    }
                    // Reached only when both duplicate checks pass; clears icons left over from an
                    // earlier failed click.
                    formErrors.SetError(identificationModeGroup, string.Empty);
                    formErrors.SetError(dataTypeCombo, string.Empty);
                    formErrors.SetError(directionGroup, string.Empty);
                }
            }
            // OK closes the modal dialog; None leaves it open with the error icons showing.
            DialogResult = result;
        }

        /// <summary>
        /// Raises HelpRequested for the form, which helpProvider1 answers with the form's keyword
        /// and navigator. Setting Cancel stops the title-bar help button from switching to the
        /// context-help cursor.
        /// </summary>
        private void FrmEditColumn_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            OnHelpRequested(new System.Windows.Forms.HelpEventArgs(new System.Drawing.Point()));
            e.Cancel = true;
        }
    }
}
