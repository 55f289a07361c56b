/*
 * Edits an exchange schema in a dialog. The constructor first gathers resource names and groups
 * from the project and fills the lookup combos. Then it copies each schema section into the
 * matching controls. Setting those controls fires the CheckedChanged and SelectedIndexChanged
 * handlers, and they fill dependent lists, so a list is filled before its saved items are
 * selected. OK builds fresh settings objects from the controls and writes them back into the same
 * schema instance. A section that is switched off becomes null. The handlers keep related controls
 * enabled or disabled together, and the disableEvents flag stops the distribution list's handler
 * from running inside itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace ProjectCommunicator.ExcelExchange
{
    public partial class FrmSchemaSettings : Form
    {
        /// <summary>
        /// Used to fill the field, filter and curator lists, and by the filter dialog button;
        /// fillTaskFilters reads the project from this object.
        /// </summary>
        private Microsoft.Office.Interop.MSProject.Application projectApp;
        /// <summary>
        /// Project whose tasks supply the curator values; it may be null, in which case the curator
        /// list holds only the "all" entry.
        /// </summary>
        private Project activeProj;
        /// <summary>
        /// The schema being edited. OK writes into this same object and does not copy it.
        /// </summary>
        private Schema.ExchangeSchema schema;
        /// <summary>
        /// Distinct resource names, sorted, filled once by loadResources and reused whenever the
        /// worker or resource-search radios refill a list.
        /// </summary>
        private List<string> resourceNames;
        /// <summary>
        /// Distinct resource group names, sorted, filled alongside resourceNames and shown when
        /// searching assignments by group.
        /// </summary>
        private List<string> resGroupNames;
        /// <summary>
        /// Distinct values of the chosen curator field, rebuilt on each loadCurators call.
        /// </summary>
        private List<string> curatorEmails;
        /// <summary>
        /// Set while taskDistributionList_SelectedIndexChanged changes the selection itself, so the
        /// events raised by those changes return at once.
        /// </summary>
        private bool disableEvents;

        public FrmSchemaSettings(Schema.ExchangeSchema editedSchema, Microsoft.Office.Interop.MSProject.Application projectApp, Project proj)
        {
            InitializeComponent();
            // The help file is expected in the application's folder; F1 and the help button open
            // topics from it.
            helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";
            this.projectApp = projectApp;
            activeProj = proj;
            // Must run before any distribution or search radio is checked below, because their
            // handlers read resourceNames and resGroupNames.
            loadResources(proj);

            // projectApp is set above before this call because setting SelectedIndex to 0 raises
            // SelectedIndexChanged, which lists fields and reads their aliases through projectApp.
            fillAvailFieldTypes();
            fillTaskFilters();
            fillReportedTSDTypes();
            fillRequestedTSDTypes();
            // Default custom range is the last month up to today. It is kept when the saved schema
            // has no custom duration.
            tsdDurationStartPicker.Value = DateTime.Today.AddMonths(-1);
            tsdDurationFinishPicker.Value = DateTime.Today;

            schema = editedSchema;
            nameText.Text = schema.Name;
            descriptionText.Text = schema.Description;
            reporterInstructionText.Text = schema.ReporterInstruction;

            // Replaces the designer's fixed items with the localized texts, because OK compares
            // the cell value with TxtExcel.SS_SummaryImport.
            fieldsSummaryColumn.Items.Clear();
            fieldsSummaryColumn.Items.Add(TxtExcel.SS_SummaryIgnore);
            fieldsSummaryColumn.Items.Add(TxtExcel.SS_SummaryImport);
            
            if (schema.Fields != null)
            {
                // Rows are numbered from 1 in schema order, and null entries use no number. For
                // example, fields [A, null, B] give A the number 1 and B the number 2.
                ushort i = 1;
                foreach (Schema.FieldSettings fs in schema.Fields)
                {
                    if (fs != null)
                    {
                        // The check column holds the inverse of ReadOnly, so a ticked box means
                        // the field may be edited. OK inverts it back.
                        fieldsGridView.Rows.Add(new object[] { fs.Type, TaskHelper.GetFieldName(fs.Type), fs.Alias, !fs.ReadOnly,
                            (fs.ImportSummary ? TxtExcel.SS_SummaryImport : TxtExcel.SS_SummaryIgnore), i });
                        i++;
                    }
                }
            }

            if (schema.TaskFilter != null)
            {
                filterCheck.Checked = true;
                // The filter is picked by name among the items that fillTaskFilters loaded.
                filterCombo.SelectedItem = schema.TaskFilter.Name;
            }

            if (schema.TaskDistribution == null)
            {
                taskDistributionCheck.Checked = false;
            }
            else
            {
                taskDistributionCheck.Checked = true;

                if (schema.TaskDistribution.Type == Schema.TaskDistributionTypes.Curator)
                {
                    // Checking this radio runs its handler first, which fills curatorFieldCombo if
                    // it is empty and loads the curators. Only then can the saved field be
                    // selected.
                    taskDistributionCuratorRadio.Checked = true;
                    string curatorField = TaskHelper.GetFieldName(schema.TaskDistribution.CuratorField);
                    // Matches on the field's display name. If no combo item has that name,
                    // FirstOrDefault gives null and nothing is selected.
                    curatorFieldCombo.SelectedItem = curatorFieldCombo.Items.Cast<ClientField>()
                        .FirstOrDefault(f => f.LocalName == curatorField);
                }
                else
                {
                    taskDistributionWorkerRadio.Checked = true;
                }

                if (schema.TaskDistribution.DistributionList != null)
                {
                    // Runs after the radio above has refilled the list with curators or workers,
                    // so the saved names can be found among its items.
                    selectTaskDistributionItems(schema.TaskDistribution.DistributionList);
                }
                taskDistributionHideSummaryCheck.Checked = schema.TaskDistribution.HideSummary;
            }

            if (schema.AssignmentsData != null)
            {
                if (schema.AssignmentsData.SearchCondition != null)
                {
                    var searchCond = schema.AssignmentsData.SearchCondition;
                    // The exact-type test accepts only these two classes. Any other condition
                    // leaves the "all" radio checked, as it is set in the designer.
                    if (searchCond.GetType() == typeof(Schema.ResourceNamesCase))
                    {
                        // Checking the radio fills assnsSearchList with names before the saved
                        // ones are selected on the next line.
                        assnsSearchResourcesRadio.Checked = true;
                        selectAssnSearchItems(((Schema.ResourceNamesCase)searchCond).Names);
                    }
                    else if (searchCond.GetType() == typeof(Schema.ResourceGroupsCase))
                    {
                        assnsSearchGroupsRadio.Checked = true;
                        selectAssnSearchItems(((Schema.ResourceGroupsCase)searchCond).GroupNames);
                    }
                }

                var tsDataSchema = schema.AssignmentsData.TimescaledData;
                if (tsDataSchema == null)
                {
                    showTSDGanttCheck.Checked = false;
                }
                else
                {
                    showTSDGanttCheck.Checked = true;
                    
                    // A missing duration is shown as the whole project.
                    if (tsDataSchema.Duration == null ||
                        tsDataSchema.Duration.GetType() == typeof(Schema.EntireProjectDuration))
                    {
                        tsdDurationProjectRadio.Checked = true;
                    }
                    else if (tsDataSchema.Duration.GetType() == typeof(Schema.CustomDuration))
                    {
                        tsdDurationCustomRadio.Checked = true;
                        Schema.CustomDuration cd = (Schema.CustomDuration)tsDataSchema.Duration;
                        // For example, with a saved start ten days ahead and a default finish of
                        // today, the start handler first moves the start back to today. The finish
                        // then becomes the saved value, and the repeated assignment below restores
                        // the start.
                        tsdDurationStartPicker.Value = cd.Start;
                        tsdDurationFinishPicker.Value = cd.Finish;
                        // Set again: a start after the default finish was pulled back to it.
                        tsdDurationStartPicker.Value = cd.Start;
                    }

                    // Any dimension without its own radio, Year for instance, is shown as Week.
                    switch (tsDataSchema.Dimension)
                    {
                        case Schema.TimescaledPeriodDimensions.Month:
                            tsdDimensionMonthRadio.Checked = true;
                            break;
                        case Schema.TimescaledPeriodDimensions.Week:
                            tsdDimensionWeekRadio.Checked = true;
                            break;
                        case Schema.TimescaledPeriodDimensions.Day:
                            tsdDimensionDayRadio.Checked = true;
                            break;
                        default:
                            tsdDimensionWeekRadio.Checked = true;
                            break;
                    }

                    if (tsDataSchema.ResourceData != null)
                    {
                        Schema.AssnTSDSettings assnTsdSchema = tsDataSchema.ResourceData;
                        if (assnTsdSchema.ReportedData != null)
                        {
                            tsdReportDataCheck.Checked = true;
                            // Items are matched by their numeric enum value, because the combo
                            // holds TSDType wrappers and not the enum itself.
                            foreach (TSDType tsdType in tsdReportedDataTypeCombo.Items)
                            {
                                if (tsdType.TypeId == (int) assnTsdSchema.ReportedData.Type)
                                {
                                    tsdReportedDataTypeCombo.SelectedItem = tsdType;
                                    break;
                                }
                            }
                        }
                        if (assnTsdSchema.RequestedData != null)
                        {
                            tsdRequestDataCheck.Checked = true;
                            foreach (TSDType tsdType in tsdRequestedDataTypeCombo.Items)
                            {
                                if (tsdType.TypeId == (int) assnTsdSchema.RequestedData.Type)
                                {
                                    tsdRequestedDataTypeCombo.SelectedItem = tsdType;
                                    break;
                                }
                            }
                            // Assigned after the request check is set. The check handlers clear
                            // this box whenever either data check is off.
                            tsdShowDeviationCheck.Checked = assnTsdSchema.ShowDeviation;
                        }
                        else
                        {
                            tsdRequestDataCheck.Checked = false;
                        }
                    }
                }

                showAssignmentFieldsCheck.Checked = schema.AssignmentsData.ShowFields;
            }

            if (schema.TaskDetalization == null)
            {
                detalizationCheck.Checked = false;
            }
            else
            {
                detalizationCheck.Checked = true;
                // The value must lie in the designer range of 1 to 20, because NumericUpDown
                // throws for a value outside it.
                detalizationCapacityNumeric.Value = schema.TaskDetalization.Capacity;
                detalizationSummaryCheck.Checked = schema.TaskDetalization.DisableSummary;
            }

            if (schema.NewAssignments == null)
            {
                newAssnCheck.Checked = false;
                // Set directly because assigning false to a box that is already unchecked raises
                // no CheckedChanged, so the handler would not disable the numeric.
                newAssnCapacityNumeric.Enabled = false;
            }
            else
            {
                newAssnCheck.Checked = true;
                newAssnCapacityNumeric.Value = schema.NewAssignments.Capacity;
            }
            
            if (schema.NewResources == null)
            {
                newResCheck.Checked = false;
                newResCapacityNumeric.Enabled = false;
            }
            else
            {
                newResCheck.Checked = true;
                newResCapacityNumeric.Value = schema.NewResources.Capacity;
            }
            importResFieldsCheck.Checked = schema.AllowResFieldsImport;
            // Same reason: the enabled state is computed here because the handlers may not have
            // run.
            importResFieldsCheck.Enabled = newAssnCheck.Checked || newResCheck.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The trimmed name is stored before validation, so a blank name also changes
            // schema.Name to empty even though the dialog stays open.
            schema.Name = nameText.Text.Trim();
            // Names that are empty after trimming are refused: the dialog stays open and shows
            // the error. The OK result is set only once the schema is written.
            if (schema.Name == string.Empty)
            {
                formErrors.SetError(nameText, TxtExcel.SS_SetSchemaName);
                DialogResult = DialogResult.None;
                return;
            }
            schema.Description = descriptionText.Text;
            schema.ReporterInstruction = reporterInstructionText.Text;

            // Rows are copied into an array so they can be ordered by their number column without
            // disturbing the grid.
            DataGridViewRow[] rows = new DataGridViewRow[fieldsGridView.Rows.Count];
            fieldsGridView.Rows.CopyTo(rows, 0);
            schema.Fields = new Schema.FieldSettings[fieldsGridView.Rows.Count];
            int n = 0;
            // Columns are written in number order, not in grid order. The number column is a
            // ushort, set both in the constructor and in addToFields.
            foreach (var row in rows.OrderBy(row => (ushort) row.Cells[fieldsNumberColumn.Name].Value))
            {
                // The read-only flag is the inverse of the check cell, and summary import is true
                // only when the cell holds the import text.
                var fieldSchema = new Schema.FieldSettings
                    ((string)row.Cells[fieldsAliasColumn.Name].Value,
                    (PjField)row.Cells[fieldsTypeColumn.Name].Value,
                    !(bool)row.Cells[fieldsReadOnlyColumn.Name].Value,
                    (string)row.Cells[fieldsSummaryColumn.Name].Value == TxtExcel.SS_SummaryImport);
                schema.Fields[n++] = fieldSchema;
            }

            if (filterCheck.Checked)
            {
                // Stores the selected filter's name. An unchecked filter box clears any previous
                // filter.
                schema.TaskFilter = new Schema.TaskFilterSettings((string)filterCombo.SelectedItem);
            }
            else
            {
                schema.TaskFilter = null;
            }

            if (taskDistributionCheck.Checked)
            {
                schema.TaskDistribution = new Schema.TaskDistributionSettings();
                if (taskDistributionCuratorRadio.Checked)
                {
                    schema.TaskDistribution.Type = Schema.TaskDistributionTypes.Curator;
                    // With no curator field selected, the default is pjResourceText1.
                    schema.TaskDistribution.CuratorField = curatorFieldCombo.SelectedItem != null ?
                        ((ClientField) curatorFieldCombo.SelectedItem).FieldId : PjField.pjResourceText1;
                }
                else if (taskDistributionWorkerRadio.Checked)
                {
                    schema.TaskDistribution.Type = Schema.TaskDistributionTypes.WorkResource;
                }
                // Null when nothing is selected or when the "all" entry is among the selection;
                // otherwise holds the selected names.
                schema.TaskDistribution.DistributionList =
                    getSelectedTaskDistributionItems(schema.TaskDistribution.Type);
                schema.TaskDistribution.HideSummary = taskDistributionHideSummaryCheck.Checked;
            }
            else
            {
                schema.TaskDistribution = null;
            }

            // Assignment settings exist only if the Gantt data or the assignment fields are shown,
            // the same condition that enables the search group.
            if (showTSDGanttCheck.Checked || showAssignmentFieldsCheck.Checked)
            {
                schema.AssignmentsData = new Schema.AssignmentsDataSettings();
                // With the "all" radio checked, no SearchCondition is assigned, so all assignments
                // are searched.
                if (!assnsSearchAllRadio.Checked)
                {
                    if (assnsSearchResourcesRadio.Checked)
                    {
                        schema.AssignmentsData.SearchCondition =
                            new Schema.ResourceNamesCase(getSelectedAssnSearchItems());
                    }
                    else if (assnsSearchGroupsRadio.Checked)
                    {
                        schema.AssignmentsData.SearchCondition =
                            new Schema.ResourceGroupsCase(getSelectedAssnSearchItems());
                    }
                }

                if (showTSDGanttCheck.Checked)
                {
                    Schema.TimescaledDataSettings tsDataSchema = new Schema.TimescaledDataSettings();
                    schema.AssignmentsData.TimescaledData = tsDataSchema;

                    if (tsdDurationProjectRadio.Checked)
                    {
                        tsDataSchema.Duration = new Schema.EntireProjectDuration();
                    }
                    else if (tsdDurationCustomRadio.Checked)
                    {
                        // Only the date parts are kept, dropping any time of day the pickers
                        // carry.
                        tsDataSchema.Duration = new Schema.CustomDuration(
                            tsdDurationStartPicker.Value.Date, tsdDurationFinishPicker.Value.Date);
                    }

                    if (tsdDimensionDayRadio.Checked)
                    {
                        tsDataSchema.Dimension = Schema.TimescaledPeriodDimensions.Day;
                    }
                    else if (tsdDimensionWeekRadio.Checked)
                    {
                        tsDataSchema.Dimension = Schema.TimescaledPeriodDimensions.Week;
                    }
                    else if (tsdDimensionMonthRadio.Checked)
                    {
                        tsDataSchema.Dimension = Schema.TimescaledPeriodDimensions.Month;
                    }
                    else
                    {
                        // Reached only when no dimension radio is checked.
                        tsDataSchema.Dimension = Schema.TimescaledPeriodDimensions.Year;
                    }

                    Schema.AssnTSDSettings assnTsdSchema = new Schema.AssnTSDSettings();
                    tsDataSchema.ResourceData = assnTsdSchema;
                    if (tsdReportDataCheck.Checked)
                    {
                        // If the check is on but no type is selected, no ReportedData is assigned.
                        if (tsdReportedDataTypeCombo.SelectedItem != null)
                        {
                            assnTsdSchema.ReportedData = new Schema.ReportedData(
                                (Schema.ReportedTimescaledDataTypes)((TSDType)tsdReportedDataTypeCombo.SelectedItem).TypeId);
                        }
                    }
                    else
                    {
                        assnTsdSchema.ReportedData = null;
                    }

                    if (tsdRequestDataCheck.Checked)
                    {
                        if (tsdRequestedDataTypeCombo.SelectedItem != null)
                        {
                            assnTsdSchema.RequestedData = new Schema.RequestedData(
                                (Schema.RequestedTimescaledDataTypes)((TSDType)tsdRequestedDataTypeCombo.SelectedItem).TypeId);
                        }
                    }
                    else
                    {
                        assnTsdSchema.RequestedData = null;
                    }

                    // The deviation box can be checked only while both data checks are on, because
                    // the check handlers clear it otherwise.
                    assnTsdSchema.ShowDeviation = tsdShowDeviationCheck.Checked;
                }
                else
                {
                    schema.AssignmentsData.TimescaledData = null;
                }

                schema.AssignmentsData.ShowFields = showAssignmentFieldsCheck.Checked;
            }
            else
            {
                schema.AssignmentsData = null;
            }

            if (detalizationCheck.Checked)
            {
                // The decimal value from the numeric is truncated to int; the numeric's range is 1
                // to 20.
                schema.TaskDetalization = new Schema.TaskDetalizationSettings((int)detalizationCapacityNumeric.Value)
                    { DisableSummary = detalizationSummaryCheck.Checked };
            }
            else
            {
                schema.TaskDetalization = null;
            }

            if (newAssnCheck.Checked)
            {
                schema.NewAssignments = new Schema.NewAssignmentsSettings((int)newAssnCapacityNumeric.Value);
            }
            else
            {
                schema.NewAssignments = null;
            }

            if (newResCheck.Checked)
            {
                schema.NewResources = new Schema.NewResourcesSettings((int)newResCapacityNumeric.Value);
            }
            else
            {
                schema.NewResources = null;
            }

            schema.AllowResFieldsImport = importResFieldsCheck.Checked;
            // Set last so that the OK result is reported only after every section is written.
            DialogResult = DialogResult.OK;
        }

        private void fillAvailFieldTypes()
        {
            // The first entry carries a null Id and stands for all types. fillAvailFieldsList
            // recognizes it by its title.
            foreach (FieldType type in
                new List<FieldType> {
                    new FieldType(null, TxtExcel.SS_AllTypes),
                    new FieldType(FieldDataTypeEnum.Number, TxtExcel.SS_Number),
                    new FieldType(FieldDataTypeEnum.Text, TxtExcel.SS_Text),
                    new FieldType(FieldDataTypeEnum.Duration, TxtExcel.SS_Duration),
                    new FieldType(FieldDataTypeEnum.Cost, TxtExcel.SS_Cost),
                    new FieldType(FieldDataTypeEnum.Work, TxtExcel.SS_Work),
                    new FieldType(FieldDataTypeEnum.Percent, TxtExcel.SS_Percent),
                    new FieldType(FieldDataTypeEnum.Start, TxtExcel.SS_Start),
                    new FieldType(FieldDataTypeEnum.Finish, TxtExcel.SS_Finish),
                    new FieldType(FieldDataTypeEnum.Date, TxtExcel.SS_Date),
                    new FieldType(FieldDataTypeEnum.OutlineCode, TxtExcel.SS_OutlineCode),
                    new FieldType(FieldDataTypeEnum.Flag, TxtExcel.SS_Flag)
                })
            {
                availFieldTypesCombo.Items.Add(type);
            }
            // Selecting the first entry raises SelectedIndexChanged, which fills the field list
            // for all types.
            availFieldTypesCombo.SelectedIndex = 0;
        }

        private void fillAvailFieldsList()
        {
            FieldType selectedType = (FieldType)availFieldTypesCombo.SelectedItem;
            availFieldsList.Items.Clear();
            // Lists the fields of the chosen data type, or of every type for the first entry.
            // Calculated fields are included only when the check box is ticked.
            foreach (ClientField field in
                TaskHelper.GetFieldList(selectedType.Title == TxtExcel.SS_AllTypes ? null : selectedType.Id,
                                        showCalcFieldsCheck.Checked))
            {
                // Reads each field's alias from the running application, and addToFields uses it
                // as the default column alias.
                field.PopulateAlias(projectApp);
                availFieldsList.Items.Add(field);
            }
            // Refilling the list clears its selection, so the add button stays disabled until a
            // field is picked again.
            addToFieldsButton.Enabled = false;
        }

        private void availFieldTypesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            fillAvailFieldsList();
        }

        private void showCalcFieldsCheck_CheckedChanged(object sender, EventArgs e)
        {
            fillAvailFieldsList();
        }

        private void availFieldsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button is enabled here but never disabled on deselection; only
            // fillAvailFieldsList disables it.
            if (availFieldsList.SelectedItem != null)
            {
                addToFieldsButton.Enabled = true;
            }
        }

        /// <summary>
        /// Appends the selected field as the last column. Its number is the largest number plus
        /// one, so it stays unique after a row was deleted. For example, rows numbered 1 and 3
        /// give the new row 4.
        /// </summary>
        private void addToFields()
        {
            ClientField field = (ClientField)availFieldsList.SelectedItem;
            if (field != null)
            {
                int i = fieldsGridView.Rows.Cast<DataGridViewRow>().Select(r => (int)(ushort)r.Cells[fieldsNumberColumn.Name].Value).DefaultIfEmpty(0).Max();
                // The alias defaults to the field's local name when it has none. An unticked check
                // cell means the field is stored as read-only.
                fieldsGridView.Rows.Add(new object[] { field.FieldId, field.LocalName,
                        (field.Alias == null ? field.LocalName : field.Alias), false, TxtExcel.SS_SummaryIgnore, (ushort)(i + 1) });
                // The grid is kept sorted by number so that row index order matches column order
                // for the up and down buttons.
                fieldsGridView.Sort(fieldsNumberColumn, ListSortDirection.Ascending);
            }
        }

        private void addToFieldsButton_Click(object sender, EventArgs e)
        {
            addToFields();
        }

        private void availFieldsList_DoubleClick(object sender, EventArgs e)
        {
            addToFields();
        }

        private void fieldsGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Delete, up and down act on the selection or the current row, so they are enabled
            // only while a row is selected.
            if (fieldsGridView.SelectedRows.Count > 0)
            {
                deleteFieldButton.Enabled = true;
                fieldUpButton.Enabled = true;
                fieldDownButton.Enabled = true;
            }
            else
            {
                deleteFieldButton.Enabled = false;
                fieldUpButton.Enabled = false;
                fieldDownButton.Enabled = false;
            }
        }

        /// <summary>
        /// Moves a column up by swapping its number with the row above and re-sorting, so the
        /// numbers stay distinct.
        /// </summary>
        private void fieldUpButton_Click(object sender, EventArgs e)
        {
            DataGridViewRow currentRow = fieldsGridView.CurrentRow;
            // The first row cannot move up. Because the grid is sorted by number, the row above
            // holds the next smaller number.
            if (currentRow != null && currentRow.Index > 0)
            {
                DataGridViewRow prevRow = fieldsGridView.Rows[currentRow.Index - 1];
                string numberCol = fieldsNumberColumn.Name;
                ushort toSwap = (ushort)prevRow.Cells[numberCol].Value;
                prevRow.Cells[numberCol].Value = (ushort)currentRow.Cells[numberCol].Value;
                currentRow.Cells[numberCol].Value = toSwap;
                // For example, rows numbered 1, 2 and 3 with the current row at 2: it swaps with
                // 1, and the sort puts it first.
                fieldsGridView.Sort(fieldsNumberColumn, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Mirrors the up button: the current row swaps numbers with the row below and the grid is
        /// re-sorted. The last row does not move.
        /// </summary>
        private void fieldDownButton_Click(object sender, EventArgs e)
        {
            DataGridViewRow currentRow = fieldsGridView.CurrentRow;
            if (currentRow != null && currentRow.Index < fieldsGridView.RowCount - 1)
            {
                DataGridViewRow nextRow = fieldsGridView.Rows[currentRow.Index + 1];
                string numberCol = fieldsNumberColumn.Name;
                ushort toSwap = (ushort)nextRow.Cells[numberCol].Value;
                nextRow.Cells[numberCol].Value = (ushort)currentRow.Cells[numberCol].Value;
                currentRow.Cells[numberCol].Value = toSwap;
                fieldsGridView.Sort(fieldsNumberColumn, ListSortDirection.Ascending);
            }
        }

        private void deleteFieldButton_Click(object sender, EventArgs e)
        {
            // Removing rows leaves gaps in the numbering. Order still holds because OK sorts by
            // number and addToFields uses the largest number plus one.
            foreach (DataGridViewRow row in fieldsGridView.SelectedRows)
            {
                fieldsGridView.Rows.Remove(row);
            }
        }

        private void fillTaskFilters()
        {
            // Reads the application's active project rather than the project passed to the
            // constructor. With no active project, the combo is left unchanged.
            Project proj = projectApp.ActiveProject;
            if (proj != null)
            {
                filterCombo.Items.Clear();
                foreach (string filterName in proj.TaskFilterList)
                {
                    filterCombo.Items.Add(filterName);
                }
                // The first filter is selected as a fallback before the Text assignment tries to
                // select the project's current filter by name.
                filterCombo.SelectedIndex = 0;
                filterCombo.Text = proj.CurrentFilter;
            }
        }

        private void filterCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The filter combo and the button that opens the filter dialog are usable only while
            // filtering is on.
            if (filterCheck.Checked)
            {
                filterCombo.Enabled = true;
                filterMoreButton.Enabled = true;
            }
            else
            {
                filterCombo.Enabled = false;
                filterMoreButton.Enabled = false;
            }
        }

        private void filterMoreButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the application's filter dialog. The list is then reloaded so that filters
                // created or renamed there appear.
                projectApp.Filters();
                fillTaskFilters();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // A COM error from the filter dialog or the reload is reported to the user, and
                // the combo keeps its old items.
                MessageBox.Show("Вам нужно открыть проект, чтобы получить список фильтров.",
                    "Фильтры недоступны", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void loadCurators()
        {
            // Collects each distinct value of the chosen field across the project's tasks in
            // first-seen order and then sorts them. For example, task values b, a, b give [a, b].
            curatorEmails = new List<string>();
            System.Collections.Generic.HashSet<string> emails = new System.Collections.Generic.HashSet<string>();
            ClientField field = (ClientField) curatorFieldCombo.SelectedItem;
            if (field != null)
            {
                if (activeProj != null)
                {
                    foreach (Task task in activeProj.Tasks)
                    {
                        // Null entries in the task collection are skipped.
                        if (task != null)
                        {
                            string curatorEmail = task.GetField(field.FieldId);
                            if (!emails.Contains(curatorEmail))
                            {
                                emails.Add(curatorEmail);
                                curatorEmails.Add(curatorEmail);
                            }
                        }
                    }
                }
                curatorEmails.Sort();
            }

            // The "all curators" entry always comes first. Blank or whitespace values stay in
            // curatorEmails but are not listed.
            taskDistributionList.Items.Clear();
            taskDistributionList.Items.Add(TxtExcel.SS_AllCurators);
            foreach (string email in curatorEmails)
            {
                if (email.Trim() != string.Empty)
                {
                    taskDistributionList.Items.Add(email);
                }
            }
        }

        private void taskDistributionCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (taskDistributionCheck.Checked)
            {
                taskDistributionGroup.Enabled = true;
                // When distribution is first switched on with no type chosen, the curator type is
                // picked. Its radio handler then enables the field panel and loads the list.
                if (!taskDistributionCuratorRadio.Checked && !taskDistributionWorkerRadio.Checked)
                {
                    taskDistributionCuratorRadio.Checked = true;
                }
                else
                {
                    // The curator field panel is enabled only for the curator type.
                    if (taskDistributionCuratorRadio.Checked)
                        curatorFieldPanel.Enabled = true;
                }
            }
            else
            {
                taskDistributionGroup.Enabled = false;
                curatorFieldPanel.Enabled = false;
            }
        }

        private void taskDistributionCuratorRadio_CheckedChanged(object sender, EventArgs e)
        {
            // This handler does not test Checked, so it runs whenever the radio's state changes.
            curatorFieldPanel.Enabled = true;
            // The curator field list is built once: text fields that are enterprise fields or
            // whose constant names start with pjTaskText.
            if (curatorFieldCombo.Items.Count == 0)
            {
                List<ClientField> textFields = TaskHelper.GetFieldList(FieldDataTypeEnum.Text, false);
                foreach (ClientField curatorField in textFields.Where(
                    f => f.Enterprise || f.ConstantName.StartsWith("pjTaskText")))
                {
                    curatorFieldCombo.Items.Add(curatorField);
                }
                // Selecting the first field raises SelectedIndexChanged, which loads curators. The
                // call below loads them again, which also covers the case where the combo was
                // already filled.
                curatorFieldCombo.SelectedIndex = 0;
            }
            loadCurators();
        }

        private void taskDistributionWorkerRadio_CheckedChanged(object sender, EventArgs e)
        {
            curatorFieldPanel.Enabled = false;
            // The list is rebuilt with the "all workers" entry first, followed by the sorted
            // resource names from loadResources.
            taskDistributionList.Items.Clear();
            taskDistributionList.Items.Add(TxtExcel.SS_AllWorkers);
            foreach (string name in resourceNames)
            {
                taskDistributionList.Items.Add(name);
            }
        }

        private void selectTaskDistributionItems(Schema.RecipientSettings[] distributionList)
        {
            foreach (Schema.RecipientSettings t in distributionList)
            {
                taskDistributionList.SelectedItems.Add(t.Name);
            }
        }

        private void taskDistributionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                disableEvents = true;
                // Choosing the "all" entry alongside others reduces the selection to just that
                // entry. For example, selecting "all curators" and one address leaves only "all
                // curators" selected.
                if (taskDistributionCuratorRadio.Checked)
                {
                    if (taskDistributionList.SelectedItems.Contains(TxtExcel.SS_AllCurators))
                    {
                        taskDistributionList.SelectedItems.Clear();
                        taskDistributionList.SelectedItems.Add(TxtExcel.SS_AllCurators);
                    }
                }
                else
                {
                    if (taskDistributionList.SelectedItems.Contains(TxtExcel.SS_AllWorkers))
                    {
                        taskDistributionList.SelectedItems.Clear();
                        taskDistributionList.SelectedItems.Add(TxtExcel.SS_AllWorkers);
                    }
                }
                // Clearing and adding selected items above raise this event again. The flag makes
                // those nested calls return until the selection is settled.
                disableEvents = false;
            }
        }

        private void curatorFieldCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadCurators();
        }

        private Schema.RecipientSettings[] getSelectedTaskDistributionItems(Schema.TaskDistributionTypes distrType)
        {
            // Null is returned for an empty selection and for any selection that includes the
            // "all" entry of the current type. A saved null list therefore reloads as no
            // selection.
            if (taskDistributionList.SelectedItems.Count == 0)
            {
                return null;
            }
            if ((distrType == Schema.TaskDistributionTypes.Curator
                && taskDistributionList.SelectedItems.Contains(TxtExcel.SS_AllCurators)))
            {
                return null;
            }
            if (distrType == Schema.TaskDistributionTypes.WorkResource
                && taskDistributionList.SelectedItems.Contains(TxtExcel.SS_AllWorkers))
            {
                return null;
            }

            Schema.RecipientSettings[] distributionList = new Schema.RecipientSettings[taskDistributionList.SelectedItems.Count];
            int i = 0;
            foreach (string str in taskDistributionList.SelectedItems)
            {
                Schema.RecipientSettings recipient = new Schema.RecipientSettings(str);
                distributionList[i] = recipient;
                i++;
            }
            return distributionList;
        }

        private void loadResources(Project proj)
        {
            // Both lists are rebuilt from scratch. HashSets drop repeated names and groups, and
            // the lists are then sorted.
            resourceNames = new List<string>();
            resGroupNames = new List<string>();
            System.Collections.Generic.HashSet<string> added = new System.Collections.Generic.HashSet<string>();
            System.Collections.Generic.HashSet<string> addedGroups = new System.Collections.Generic.HashSet<string>();
            if (proj != null)
            {
                foreach (Resource resource in proj.Resources)
                {
                    if (resource != null)
                    {
                        if (!added.Contains(resource.Name))
                        {
                            added.Add(resource.Name);
                            resourceNames.Add(resource.Name);
                        }
                        if (!addedGroups.Contains(resource.Group))
                        {
                            addedGroups.Add(resource.Group);
                            resGroupNames.Add(resource.Group);
                        }
                    }
                }
            }
            resourceNames.Sort();
            resGroupNames.Sort();
        }

        private void assnsSearchAllRadio_CheckedChanged(object sender, EventArgs e)
        {
            // All assignments are searched, so the name and group list is disabled.
            assnsSearchList.Enabled = false;
        }

        private void assnsSearchResourcesRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Refills the search list with resource names and enables it for selection. Any
            // earlier selection is lost.
            assnsSearchList.Items.Clear();
            foreach (string name in resourceNames)
            {
                assnsSearchList.Items.Add(name);
            }
            assnsSearchList.Enabled = true;
        }

        private void assnsSearchGroupsRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Same as the resource radio, but with resource group names.
            assnsSearchList.Items.Clear();
            foreach (string group in resGroupNames)
            {
                assnsSearchList.Items.Add(group);
            }
            assnsSearchList.Enabled = true;
        }

        private void selectAssnSearchItems(string[] items)
        {
            foreach (string t in items)
            {
                assnsSearchList.SelectedItems.Add(t);
            }
        }

        private string[] getSelectedAssnSearchItems()
        {
            // Copies the selected names in list order into a new array, which is empty when
            // nothing is selected.
            string[] names = new string[assnsSearchList.SelectedItems.Count];
            int i = 0;
            foreach (string str in assnsSearchList.SelectedItems)
            {
                names[i] = str;
                i++;
            }
            return names;
        }

        private void showTSDGanttCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (showTSDGanttCheck.Checked)
            {
                tsdDurationGroup.Enabled = true;
                tsdDimensionGroup.Enabled = true;
                tsdResourceDataGroup.Enabled = true;
            }
            else
            {
                tsdDurationGroup.Enabled = false;
                tsdDimensionGroup.Enabled = false;
                tsdResourceDataGroup.Enabled = false;
            }

            // The search group applies both to timescaled data and to assignment fields, so it
            // stays enabled while either is shown.
            assnsSearchGroup.Enabled = showTSDGanttCheck.Checked || showAssignmentFieldsCheck.Checked;
        }

        private void showAssignmentFieldsCheck_CheckedChanged(object sender, EventArgs e)
        {
            assnsSearchGroup.Enabled = showTSDGanttCheck.Checked || showAssignmentFieldsCheck.Checked;
        }

        private void tsdDurationProjectRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Both duration radios raise CheckedChanged when they change, so each handler acts
            // only when its own radio becomes checked.
            if (tsdDurationProjectRadio.Checked)
            {
                tsdDurationStartPicker.Enabled = false;
                tsdDurationFinishPicker.Enabled = false;
            }
        }

        private void tsdDurationCustomRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (tsdDurationCustomRadio.Checked)
            {
                tsdDurationStartPicker.Enabled = true;
                tsdDurationFinishPicker.Enabled = true;
            }
        }

        private void tsdDurationStartPicker_ValueChanged(object sender, EventArgs e)
        {
            // Keeps start no later than finish by clamping the value just changed. For example,
            // with finish on the 10th, setting start to the 15th moves start back to the 10th.
            if (tsdDurationFinishPicker.Value < tsdDurationStartPicker.Value)
            {
                tsdDurationStartPicker.Value = tsdDurationFinishPicker.Value;
            }
        }

        private void tsdDurationFinishPicker_ValueChanged(object sender, EventArgs e)
        {
            // The finish is clamped the other way, so a finish before start is raised to the start
            // date.
            if (tsdDurationFinishPicker.Value < tsdDurationStartPicker.Value)
            {
                tsdDurationFinishPicker.Value = tsdDurationStartPicker.Value;
            }
        }

        private void fillReportedTSDTypes()
        {
            // TypeId holds the enum value as an int; the constructor matches on it and OK casts it
            // back to the enum.
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)Schema.ReportedTimescaledDataTypes.Work, TxtExcel.SS_Work));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)Schema.ReportedTimescaledDataTypes.Cost, TxtExcel.SS_Cost));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)Schema.ReportedTimescaledDataTypes.ActualCost, TxtExcel.SS_ActualCost));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)Schema.ReportedTimescaledDataTypes.BaselineWork, TxtExcel.SS_BaselineWork));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)Schema.ReportedTimescaledDataTypes.BaselineCost, TxtExcel.SS_BaselineCost));
            tsdReportedDataTypeCombo.SelectedIndex = 0;
        }

        private void fillRequestedTSDTypes()
        {
            tsdRequestedDataTypeCombo.Items.Add(new TSDType((int)Schema.RequestedTimescaledDataTypes.ActualWork, TxtExcel.SS_ActualWork));
            tsdRequestedDataTypeCombo.Items.Add(new TSDType((int)Schema.RequestedTimescaledDataTypes.Work, TxtExcel.SS_Work));
            tsdRequestedDataTypeCombo.Items.Add(new TSDType((int)Schema.RequestedTimescaledDataTypes.ActualOvertimeWork, TxtExcel.SS_ActualOvertimeWork));
            tsdRequestedDataTypeCombo.SelectedIndex = 0;
        }

        private void tsdReportDataCheck_CheckedChanged(object sender, EventArgs e)
        {
            tsdReportedDataTypeCombo.Enabled = tsdReportDataCheck.Checked;
            // The deviation option needs both reported and requested data, so it is disabled and
            // cleared when either is off.
            tsdShowDeviationCheck.Enabled = tsdReportDataCheck.Checked && tsdRequestDataCheck.Checked;
            if (!tsdShowDeviationCheck.Enabled)
            {
                tsdShowDeviationCheck.Checked = false;
            }

            // At least one of the two data checks stays on. Unchecking reported data while
            // requested data is off checks requested data again.
            if (!tsdRequestDataCheck.Checked && !tsdReportDataCheck.Checked)
            {
                tsdRequestDataCheck.Checked = true;
            }
        }

        private void tsdRequestDataCheck_CheckedChanged(object sender, EventArgs e)
        {
            tsdRequestedDataTypeCombo.Enabled = tsdRequestDataCheck.Checked;
            tsdShowDeviationCheck.Enabled = tsdReportDataCheck.Checked && tsdRequestDataCheck.Checked;
            if (!tsdShowDeviationCheck.Enabled)
            {
                tsdShowDeviationCheck.Checked = false;
            }

            // Mirror rule: unchecking requested data while reported data is off re-checks reported
            // data.
            if (!tsdRequestDataCheck.Checked && !tsdReportDataCheck.Checked)
            {
                tsdReportDataCheck.Checked = true;
            }
        }

        private void detalizationCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (detalizationCheck.Checked)
            {
                detalizationCapacityNumeric.Enabled = true;
                detalizationSummaryCheck.Enabled = true;
            }
            else
            {
                detalizationCapacityNumeric.Enabled = false;
                detalizationSummaryCheck.Enabled = false;
            }
        }

        private void newAssnCheck_CheckedChanged(object sender, EventArgs e)
        {
            newAssnCapacityNumeric.Enabled = newAssnCheck.Checked;
            // Importing resource fields applies only when new assignments or new resources are
            // allowed.
            importResFieldsCheck.Enabled = newResCheck.Checked || newAssnCheck.Checked;
        }

        private void newResCheck_CheckedChanged(object sender, EventArgs e)
        {
            newResCapacityNumeric.Enabled = newResCheck.Checked;
            importResFieldsCheck.Enabled = newResCheck.Checked || newAssnCheck.Checked;
        }

        private void FrmSchemaSettings_Shown(object sender, EventArgs e)
        {
            // Runs after the form appears, at the location restored through the designer's
            // settings binding.
            PBApp.FixWindowLocation(this);
        }

        private void FrmSchemaSettings_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Raises the form's help request with an empty point, and the HelpProvider answers it.
            // Cancelling stops the default help-button behavior.
            this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point()));
            e.Cancel = true;
        }

        /// <summary>
        /// Combo entry pairing an optional field data type with its shown title. ToString supplies
        /// the text the combo displays.
        /// </summary>
        private class FieldType
        {
            public FieldType(FieldDataTypeEnum? id, string title)
            {
                Id = id;
                Title = title;
            }

            public FieldDataTypeEnum? Id { get; set; }
            public string Title { get; set; }

            public override string ToString()
            {
                return Title;
            }
        }

        /// <summary>
        /// Combo entry holding a timescaled data type as its int enum value together with its shown
        /// title.
        /// </summary>
        private class TSDType
        {
            public TSDType(int typeId, string title)
            {
                TypeId = typeId;
                Title = title;
            }

            public int TypeId { get; set; }
            public string Title { get; set; }

            public override string ToString()
            {
                return Title;
            }
        }
    }
}
