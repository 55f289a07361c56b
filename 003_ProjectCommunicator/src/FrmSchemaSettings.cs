/*
 * Edits an ExchangeSchema object in place for an open Microsoft Project file, using a tabbed
 * WinForms dialog. The constructor first fills lookup lists from the project and from fixed
 * tables: resources, groups, filters, field types and timescaled data types. It then copies each
 * schema section into the controls, relying on control events such as radio CheckedChanged and
 * combo SelectedIndexChanged to fill dependent lists before saved selections are restored. While
 * the dialog is open, handlers enable or refill dependent controls and keep the field grid ordered
 * by a hidden number column. okButton_Click writes the controls back into the same schema object,
 * turning each unchecked section into null, and keeps the dialog open while the name is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galnevik.MSProjectHelper;
using ProjectCommunicator.ExchangeSchema;
using ProjectCommunicator.Properties;

namespace ProjectCommunicator
{
    using Properties;
    using PJ = Microsoft.Office.Interop.MSProject;
    
    /// <summary>
    /// The caller passes the schema to edit; of the methods here, only okButton_Click assigns its
    /// properties, so after a DialogResult.OK close the same instance holds the edited values.
    /// </summary>
    public class FrmSchemaSettings : Form
    {
        #region Вспомогательные классы
        
        /// <summary>
        /// Item of availFieldTypesCombo that pairs a Project field data type with its caption; a
        /// null Id marks the all-types entry, and ToString supplies the text the combo displays.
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
            
            public override string ToString() { return Title; }
        }
        
        /// <summary>
        /// Item of both timescaled-data combos; TypeId holds the int value of either
        /// ReportedTimescaledDataTypes or RequestedTimescaledDataTypes, so one class serves both
        /// lists and readers cast it back to the matching enum.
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
            
            public override string ToString() { return Title; }
        }
        
        #endregion
        
        #region Константы
        
        /// <summary>
        /// Sentinel first entries of the field-type, curator and worker lists; the code recognises
        /// them only by string equality with these texts.
        /// </summary>
        private const string
            allTypes = "[Все типы]",
            allCurators = "[Все кураторы]",
            allWorkers = "[Все исполнители]";
        
        /// <summary>
        /// The two texts offered by the summary-task combo column; okButton_Click turns a cell back
        /// into a bool by comparing it with summaryImport, so any other text counts as not
        /// importing.
        /// </summary>
        private const string
            summaryImport = "загружать",
            summaryIgnore = "не загружать";
        
        #endregion
        
        /// <summary>
        /// Order matters here: projectApp must be set before fillAvailFieldTypes, whose
        /// SelectedIndex change runs fillAvailFieldsList and uses projectApp for aliases, and
        /// loadResources must run before any schema value checks a radio whose handler reads
        /// resourceNames or resGroupNames.
        /// </summary>
        public FrmSchemaSettings(ExchangeSchema.ExchangeSchema editedSchema, PJ.Application projectApp, PJ.Project proj)
        {
            // Must come first, because every control the following calls fill or read is created
            // there.
            InitializeComponent();
            
            // Инициализация списков
            this.projectApp = projectApp;
            this.activeProj = proj;
            loadResources(proj);
            fillAvailFieldTypes();
            fillTaskFilters();
            fillReportedTSDTypes();
            fillRequestedTSDTypes();
            // Defaults for the custom period, from one month ago to today; a stored CustomDuration
            // further down overwrites them.
            tsdDurationStartPicker.Value = DateTime.Today.AddMonths(-1);
            tsdDurationFinishPicker.Value = DateTime.Today;
            
            // Загрузка данных в форму
            schema = editedSchema;
            // Plain text values are copied as they are; a null value leaves the box empty.
            nameText.Text = schema.Name;
            descriptionText.Text = schema.Description;
            reporterInstructionText.Text = schema.ReporterInstruction;
            
            if (schema.Fields != null)
            {
                // Numbers start at 1 and only non-null entries use one, so fields [A, null, B] get
                // numbers 1 and 2; the hidden number column stores them as UInt16, the type every
                // later cast expects.
                UInt16 fieldNumber = 1;
                foreach (FieldSettings field in schema.Fields)
                {
                    if (field != null)
                    {
                        // Cell order follows the grid columns: field id, local name, alias, the
                        // Load checkbox (the inverse of ReadOnly), summary text and order number.
                        fieldsGridView.Rows.Add(new object[] {
                            field.Type,
                            TaskHelper.GetFieldName(field.Type),
                            field.Alias,
                            !field.ReadOnly,
                            field.ImportSummary ? summaryImport : summaryIgnore,
                            fieldNumber
                        });
                        fieldNumber++;
                    }
                }
            }
            
            // A stored filter ticks the checkbox; its name is then looked up among the filters
            // fillTaskFilters has already loaded.
            if (schema.TaskFilter != null)
            {
                filterCheck.Checked = true;
                filterCombo.SelectedItem = schema.TaskFilter.Name;
            }
            
            if (schema.TaskDistribution == null)
                taskDistributionCheck.Checked = false;
            else
            {
                // Checking the box runs taskDistributionCheck_CheckedChanged, which may check the
                // curator radio itself; checking a radio fills taskDistributionList through its
                // handler before the saved recipients are selected.
                taskDistributionCheck.Checked = true;
                if (schema.TaskDistribution.Type == TaskDistributionTypes.Curator)
                {
                    // Raises taskDistributionCuratorRadio_CheckedChanged, which builds
                    // curatorFieldCombo if it is empty and loads curators, so the lookup below has
                    // items to search.
                    taskDistributionCuratorRadio.Checked = true;
                    string curatorField = TaskHelper.GetFieldName(schema.TaskDistribution.CuratorField);
                    // Matches by local field name; when no combo item matches, FirstOrDefault
                    // yields null and the combo shows no field.
                    curatorFieldCombo.SelectedItem = curatorFieldCombo.Items.Cast<ClientField>().FirstOrDefault(
                        delegate(ClientField f) {
                            return f.LocalName == curatorField;
                        });
                }
                else
                    taskDistributionWorkerRadio.Checked = true;
                // Runs last so the list already holds curators or workers; each added selection
                // passes through taskDistributionList_SelectedIndexChanged, which keeps an
                // all-entry exclusive.
                if (schema.TaskDistribution.DistributionList != null)
                    selectTaskDistributionItems(schema.TaskDistribution.DistributionList);
            }
            
            if (schema.AssignmentsData != null)
            {
                // Both checks use the exact runtime type; if the condition is null or neither type
                // matches, the all-assigned-resources radio checked in the designer stays checked.
                AssignmentsSearchCase searchCase = schema.AssignmentsData.SearchCondition;
                if (searchCase != null)
                {
                    if (searchCase.GetType() == typeof(ResourceNamesCase))
                    {
                        // Checking the radio fills assnsSearchList with resource names through its
                        // handler before the saved names are selected.
                        assnsSearchResourcesRadio.Checked = true;
                        selectAssnSearchItems(((ResourceNamesCase)searchCase).Names);
                    }
                    else if (searchCase.GetType() == typeof(ResourceGroupsCase))
                    {
                        // Same sequence with group names, filled from resGroupNames by
                        // assnsSearchGroupsRadio_CheckedChanged.
                        assnsSearchGroupsRadio.Checked = true;
                        selectAssnSearchItems(((ResourceGroupsCase)searchCase).GroupNames);
                    }
                }
                
                TimescaledDataSettings timescaledData = schema.AssignmentsData.TimescaledData;
                // With no timescaled settings the Gantt checkbox stays off, which also leaves the
                // period, dimension and resource-data groups disabled as the designer set them.
                if (timescaledData == null)
                    showTSDGanttCheck.Checked = false;
                else
                {
                    showTSDGanttCheck.Checked = true;
                    
                    // A missing duration is shown as whole-project, the same as an
                    // EntireProjectDuration.
                    if (timescaledData.Duration == null)
                        tsdDurationProjectRadio.Checked = true;
                    else if (timescaledData.Duration.GetType() == typeof(EntireProjectDuration))
                        tsdDurationProjectRadio.Checked = true;
                    else if (timescaledData.Duration.GetType() == typeof(CustomDuration))
                    {
                        // Each Value assignment runs the picker ValueChanged handlers, which clamp
                        // the pair so that start never exceeds finish.
                        tsdDurationCustomRadio.Checked = true;
                        CustomDuration customDuration = (CustomDuration)timescaledData.Duration;
                        tsdDurationStartPicker.Value = customDuration.Start;
                        tsdDurationFinishPicker.Value = customDuration.Finish;
                        // Set again: a start after today's default finish was pulled back to it.
                        tsdDurationStartPicker.Value = customDuration.Start;
                    }
                    
                    // Only Month, Week and Day have radios; any other stored value, Year included,
                    // is shown as Week.
                    switch (timescaledData.Dimension)
                    {
                        case TimescaledPeriodDimensions.Month:
                            tsdDimensionMonthRadio.Checked = true;
                            break;
                        case TimescaledPeriodDimensions.Week:
                            tsdDimensionWeekRadio.Checked = true;
                            break;
                        case TimescaledPeriodDimensions.Day:
                            tsdDimensionDayRadio.Checked = true;
                            break;
                        default:
                            tsdDimensionWeekRadio.Checked = true;
                            break;
                    }
                    
                    if (timescaledData.ResourceData != null)
                    {
                        // Only values found in the combos are selected; a stored type with no
                        // matching TypeId keeps the first entry chosen by fillReportedTSDTypes or
                        // fillRequestedTSDTypes.
                        AssnTSDSettings resourceData = timescaledData.ResourceData;
                        if (resourceData.ReportedData != null)
                            // Порядок значений в списке может отличаться, поэтому сравниваем по типу:
                            foreach (TSDType item in tsdReportedDataTypeCombo.Items)
                                if (item.TypeId == (int)resourceData.ReportedData.Type)
                                {
                                    tsdReportedDataTypeCombo.SelectedItem = item;
                                    break;
                                }
                        if (resourceData.RequestedData != null)
                        {
                            tsdRequestDataCheck.Checked = true;
                            foreach (TSDType item in tsdRequestedDataTypeCombo.Items)
                                if (item.TypeId == (int)resourceData.RequestedData.Type)
                                {
                                    tsdRequestedDataTypeCombo.SelectedItem = item;
                                    break;
                                }
                            // ShowDeviation is read back only when requested data exists;
                            // otherwise the checkbox keeps its designer default.
                            tsdShowDeviationCheck.Checked = resourceData.ShowDeviation;
                        }
                        else
                            tsdRequestDataCheck.Checked = false;
                    }
                }
                
                // Read independently of TimescaledData, because okButton_Click creates
                // AssignmentsData when either the Gantt checkbox or the fields checkbox is on.
                showAssignmentFieldsCheck.Checked = schema.AssignmentsData.ShowFields;
            }
            
            // Each optional section maps null to an unchecked box with its counter disabled; the
            // counters accept 1 to 20 as set in InitializeComponent, and a NumericUpDown throws
            // ArgumentOutOfRangeException for a Value outside its range.
            if (schema.TaskDetalization == null)
            {
                detalizationCheck.Checked = false;
                // Disabled directly because the box is already unchecked, so assigning false
                // raises no CheckedChanged and detalizationCheck_CheckedChanged would not run.
                detalizationCapacityNumeric.Enabled = false;
            }
            else
            {
                detalizationCheck.Checked = true;
                detalizationCapacityNumeric.Value = schema.TaskDetalization.Capacity;
            }
            
            if (schema.NewAssignments == null)
            {
                newAssnCheck.Checked = false;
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
            // Importing resource fields only applies when new assignments or new resources are
            // allowed; newAssnCheck_CheckedChanged and newResCheck_CheckedChanged keep this in
            // step afterwards.
            importResFieldsCheck.Enabled = newAssnCheck.Checked || newResCheck.Checked;
        }
        
        /// <summary>
        /// The running Project application, used for field aliases, for the filter list of its
        /// active project and for its Filters dialog.
        /// </summary>
        private PJ.Application projectApp;
        
        /// <summary>
        /// Проект, для которого производятся настройки схемы экспорта.
        /// </summary>
        private PJ.Project activeProj { get; set; }

        /// <summary>
        /// The schema passed to the constructor; controls are loaded from it once and written back
        /// to it by okButton_Click.
        /// </summary>
        private ExchangeSchema.ExchangeSchema schema { get; set; }
        
        /// <summary>
        /// Список имен ресурсов проекта. Используется для получения
        /// списка получателей данных и списка поиска для данных назначений.
        /// </summary>
        private List<string> resourceNames { get; set; }
        
        /// <summary>
        /// Список имен групп ресурсов проекта. Используется для получения
        /// списка получателей данных и списка поиска для данных назначений.
        /// </summary>
        private List<string> resGroupNames { get; set; }
        
        /// <summary>
        /// Список значения поля куратора задачи, найденных в задачах проекта.
        /// Используется для получения списка получателей данных.
        /// </summary>
        private List<string> curatorEmails { get; set; }
        
        /// <summary>
        /// Внутренний логический флажок, установка которого 
        /// приводит к пропуску обработки событий. Используется в месте,
        /// где требуется для логики работы выполнить множественное
        /// изменение значений свойств нескольких разных элементов управления,
        /// влечащих друг за друга. Ниже флажок выставляется перед тем, как
        /// начать изменять взаимозависимые свойства, и снимается впоследствии,
        /// когда все потенциально подвергшиеся влиянию свойства успели изменить
        /// свои значения.
        /// </summary>
        private bool disableEvents;
        
        #region Обработчики разных событий формы и ее контролов

        /// <summary>
        /// Runs before the form closes with the button's DialogResult.OK; setting DialogResult to
        /// None on a blank name keeps the dialog open and shows the error icon next to nameText.
        /// The trimmed name is stored in the schema before the check.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            schema.Name = nameText.Text.Trim();
            if (schema.Name == string.Empty)
            {
                formErrors.SetError(nameText, "Введите название схемы");
                this.DialogResult = DialogResult.None;
                return;
            }
            schema.Description = descriptionText.Text;
            schema.ReporterInstruction = reporterInstructionText.Text;

            // Rows are copied into an array so they can be ordered by the hidden number column;
            // each cell there must hold a boxed UInt16, because unboxing it as any other type
            // throws InvalidCastException.
            DataGridViewRow[] rows = new DataGridViewRow[fieldsGridView.Rows.Count];
            fieldsGridView.Rows.CopyTo(rows, 0);
            schema.Fields = new FieldSettings[fieldsGridView.Rows.Count];
            foreach (DataGridViewRow row in rows.OrderBy(delegate(DataGridViewRow row) {
                return (UInt16)row.Cells[fieldsNumberColumn.Name].Value; }))
            {
                // The Load column shows the opposite of ReadOnly, so a ticked cell gives ReadOnly
                // false; the summary flag is true only for the text summaryImport.
                FieldSettings field = new FieldSettings(
                    (string)row.Cells[fieldsAliasColumn.Name].Value,
                    (PJ.PjField)row.Cells[fieldsTypeColumn.Name].Value,
                    !(bool)row.Cells[fieldsReadOnlyColumn.Name].Value,
                    (string)row.Cells[fieldsSummaryColumn.Name].Value == summaryImport
                );
                schema.Fields[row.Index] = field;
            }
            
            // The filter is saved by its name, the string shown in filterCombo.
            if (filterCheck.Checked)
                schema.TaskFilter = new TaskFilterSettings((string)filterCombo.SelectedItem);
            else
                schema.TaskFilter = null;
            
            if (taskDistributionCheck.Checked)
            {
                schema.TaskDistribution = new TaskDistributionSettings();
                if (taskDistributionCuratorRadio.Checked)
                {
                    schema.TaskDistribution.Type = TaskDistributionTypes.Curator;
                    // With no curator field chosen, the resource Text1 field id is stored as a
                    // fallback.
                    schema.TaskDistribution.CuratorField = curatorFieldCombo.SelectedItem == null ? PJ.PjField.pjResourceText1 : ((ClientField)curatorFieldCombo.SelectedItem).FieldId;
                }
                else if (taskDistributionWorkerRadio.Checked)
                    schema.TaskDistribution.Type = TaskDistributionTypes.WorkResource;
                // A null result stands for every curator or worker: either nothing is selected or
                // the all-entry is; see getSelectedTaskDistributionItems.
                schema.TaskDistribution.DistributionList = getSelectedTaskDistributionItems(schema.TaskDistribution.Type);
            }
            else
                schema.TaskDistribution = null;
            
            // Assignment data exists when either the Gantt chart or the assignment fields are
            // shown, the same condition that enables assnsSearchGroup.
            if (showTSDGanttCheck.Checked || showAssignmentFieldsCheck.Checked)
            {
                schema.AssignmentsData = new AssignmentsDataSettings();
                
                // While the all-assigned-resources radio is checked, no SearchCondition is
                // assigned.
                if (!assnsSearchAllRadio.Checked)
                {
                    if (assnsSearchResourcesRadio.Checked)
                        schema.AssignmentsData.SearchCondition = new ResourceNamesCase(getSelectedAssnSearchItems());
                    else if (assnsSearchGroupsRadio.Checked)
                        schema.AssignmentsData.SearchCondition = new ResourceGroupsCase(getSelectedAssnSearchItems());
                }
                
                if (showTSDGanttCheck.Checked)
                {
                    TimescaledDataSettings timescaledData = new TimescaledDataSettings();
                    schema.AssignmentsData.TimescaledData = timescaledData;
                    
                    if (tsdDurationProjectRadio.Checked)
                        timescaledData.Duration = new EntireProjectDuration();
                    else if (tsdDurationCustomRadio.Checked)
                        timescaledData.Duration = new CustomDuration(tsdDurationStartPicker.Value.Date, tsdDurationFinishPicker.Value.Date);
                    
                    // Year is stored only when none of the three dimension radios is checked.
                    if (tsdDimensionDayRadio.Checked)
                        timescaledData.Dimension = TimescaledPeriodDimensions.Day;
                    else if (tsdDimensionWeekRadio.Checked)
                        timescaledData.Dimension = TimescaledPeriodDimensions.Week;
                    else if (tsdDimensionMonthRadio.Checked)
                        timescaledData.Dimension = TimescaledPeriodDimensions.Month;
                    else
                        timescaledData.Dimension = TimescaledPeriodDimensions.Year;
                    
                    AssnTSDSettings resourceData = new AssnTSDSettings();
                    timescaledData.ResourceData = resourceData;
                    
                    // TypeId is cast back to the enum it came from in fillReportedTSDTypes.
                    if (tsdReportedDataTypeCombo.SelectedItem != null)
                        resourceData.ReportedData = new ReportedData((ReportedTimescaledDataTypes)(((TSDType)tsdReportedDataTypeCombo.SelectedItem).TypeId));
                    // Requested data is written only when the edit checkbox is ticked and a type
                    // is selected.
                    if (tsdRequestDataCheck.Checked)
                    {
                        if (tsdRequestedDataTypeCombo.SelectedItem != null)
                            resourceData.RequestedData = new RequestedData((RequestedTimescaledDataTypes)(((TSDType)tsdRequestedDataTypeCombo.SelectedItem).TypeId));
                    }
                    else
                        resourceData.RequestedData = null;
                    // Saved whatever the state of the edit checkbox; the constructor reads it back
                    // only when RequestedData is present.
                    resourceData.ShowDeviation = tsdShowDeviationCheck.Checked;
                }
                else
                    schema.AssignmentsData.TimescaledData = null;
                
                schema.AssignmentsData.ShowFields = showAssignmentFieldsCheck.Checked;
            }
            else
                schema.AssignmentsData = null;
            
            // Capacities are NumericUpDown decimals cast to int, which truncates; the 1 to 20
            // range keeps the cast in bounds.
            if (detalizationCheck.Checked)
                schema.TaskDetalization = new TaskDetalizationSettings((int)detalizationCapacityNumeric.Value);
            else
                schema.TaskDetalization = null;
            
            if (newAssnCheck.Checked)
                schema.NewAssignments = new NewAssignmentsSettings((int)newAssnCapacityNumeric.Value);
            else
                schema.NewAssignments = null;
            
            if (newResCheck.Checked)
                schema.NewResources = new NewResourcesSettings((int)newResCapacityNumeric.Value);
            else
                schema.NewResources = null;
            
            // Saved even while the checkbox is disabled, so its last ticked state is kept.
            schema.AllowResFieldsImport = importResFieldsCheck.Checked;
        }
        #endregion
        
        #region Вкладка с полями для заполнения
        
        /// <summary>
        /// Заполнение списка типов полей (исходного для списка собственно полей). 
        /// </summary>
        private void fillAvailFieldTypes()
        {
            // The first entry, with a null Id, is the all-types sentinel; the others map Russian
            // captions to Project field data types.
            FieldType[] fieldTypes = new FieldType[] {
                new FieldType(null, allTypes),
                new FieldType(FieldDataTypeEnum.pjFieldNumber, "Число"),
                new FieldType(FieldDataTypeEnum.pjFieldText, "Текст"),
                new FieldType(FieldDataTypeEnum.pjFieldDuration, "Длительность"),
                new FieldType(FieldDataTypeEnum.pjFieldCost, "Затраты"),
                new FieldType(FieldDataTypeEnum.pjFieldWork, "Трудозатраты"),
                new FieldType(FieldDataTypeEnum.pjFieldPercentage, "Процент"),
                new FieldType(FieldDataTypeEnum.pjFieldStartDate, "Начало"),
                new FieldType(FieldDataTypeEnum.pjFieldFinishDate, "Окончание"),
                new FieldType(FieldDataTypeEnum.pjFieldDate, "Дата"),
                new FieldType(FieldDataTypeEnum.pjFieldOutlineCode, "Код структуры")
            };
            // Items are added in array order, so the sentinel becomes index 0.
            foreach (FieldType fieldType in fieldTypes) availFieldTypesCombo.Items.Add(fieldType);
            // Selecting index 0 raises SelectedIndexChanged, which runs fillAvailFieldsList; the
            // field list is therefore filled during construction and needs projectApp already set.
            availFieldTypesCombo.SelectedIndex = 0;
        }
        
        /// <summary>
        /// Заполняет список полей задачи для отображения. Каждый раз,
        /// когда меняется выбранный тип полей для показа, этот список
        /// заполняется заново.
        /// </summary>
        private void fillAvailFieldsList()
        {
            // The type filter is null for the all-types entry and the chosen data type otherwise;
            // calculated fields are listed only while showCalcFieldsCheck is ticked.
            FieldType selectedType = (FieldType)availFieldTypesCombo.SelectedItem;
                
            availFieldsList.Items.Clear();
            foreach (ClientField field in TaskHelper.GetFieldList(
                selectedType.Title == allTypes ? null : selectedType.Id,
                showCalcFieldsCheck.Checked
            ))
            {
                // Fills each field's alias from the running Project application before the field
                // is listed.
                field.PopulateAlias(this.projectApp);
                availFieldsList.Items.Add(field);
            }
            // The cleared list has no selection, so the add button stays disabled until
            // availFieldsList_SelectedIndexChanged sees a new one.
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
            // Only enables the button; fillAvailFieldsList disables it again, and addToFields
            // ignores a null selection in any case.
            if (availFieldsList.SelectedItem != null)
                addToFieldsButton.Enabled = true;
        }
        
        /// <summary>
        /// Внутренний метод добавления выделенного в списке доступных столбцов
        /// в список столбцов для экспорта, вызываемый из обработчиков событий
        /// формы.
        /// </summary>
        private void addToFields()
        {
            ClientField selectedField = (ClientField)availFieldsList.SelectedItem;
            if (selectedField != null)
            {
                // The new row gets a number one past the highest current number, so it sorts last
                // even after a row was deleted.
                int newNumber = fieldsGridView.Rows.Cast<DataGridViewRow>().Select(row => (int)(UInt16)row.Cells[fieldsNumberColumn.Name].Value).DefaultIfEmpty(0).Max();
                // Example: numbers 1, 2 and 4 after deleting 3 give a maximum of 4, so the new row
                // gets 5; an empty grid falls back to 0 and gets 1. The value is stored as UInt16,
                // the type okButton_Click and the move handlers unbox.
                fieldsGridView.Rows.Add(new object[] {
                    selectedField.FieldId,
                    selectedField.LocalName,
                    selectedField.Alias == null ? selectedField.LocalName : selectedField.Alias, // Если для какого-то столбца так не сделать, то в МS Excel2007 будет эксепшн.
                    false, // по умолчанию столбец экспортируется только для чтения
                    summaryIgnore, // по умолчанию суммарные задачи игнорируются при экспорте
                    (UInt16)(newNumber + 1)
                });
                // Sorting by the hidden number column after each addition keeps the visible order
                // equal to the export order.
                fieldsGridView.Sort(fieldsNumberColumn, System.ComponentModel.ListSortDirection.Ascending);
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
            // The grid uses full-row selection, so any selected row enables move and delete
            // together.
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
        
        private void fieldUpButton_Click(object sender, EventArgs e)
        {
            // Moves the current row up by swapping its order number with the row above and
            // re-sorting; for rows numbered 2 and 3 with the current row holding 3, the swap gives
            // it 2 and it sorts above. The first row cannot move.
            DataGridViewRow selectedRow = fieldsGridView.CurrentRow;
            if (selectedRow != null && selectedRow.Index > 0)
            {
            	// Поменять местами номера столбцов
                DataGridViewRow beforeRow = fieldsGridView.Rows[selectedRow.Index - 1];
                string columnName = fieldsNumberColumn.Name;
                UInt16 beforeValue = (UInt16)beforeRow.Cells[columnName].Value;
                beforeRow.Cells[columnName].Value = ((UInt16)selectedRow.Cells[columnName].Value);
                selectedRow.Cells[columnName].Value = beforeValue;
                // Отсортировать по номеру столбцам
                fieldsGridView.Sort(fieldsNumberColumn, System.ComponentModel.ListSortDirection.Ascending);
            }
        }
        
        private void fieldDownButton_Click(object sender, EventArgs e)
        {
            // Mirror of fieldUpButton_Click: swaps numbers with the row below and re-sorts; the
            // last row cannot move.
            DataGridViewRow selectedRow = fieldsGridView.CurrentRow;
            if (selectedRow != null && selectedRow.Index < fieldsGridView.RowCount - 1)
            {
            	// Поменять местами номера столбцов
                DataGridViewRow afterRow = fieldsGridView.Rows[selectedRow.Index + 1];
                string columnName = fieldsNumberColumn.Name;
                UInt16 afterValue = (UInt16)afterRow.Cells[columnName].Value;
                afterRow.Cells[columnName].Value = ((UInt16)selectedRow.Cells[columnName].Value);
                selectedRow.Cells[columnName].Value = afterValue;
                // Отсортировать по номеру
                fieldsGridView.Sort(fieldsNumberColumn, System.ComponentModel.ListSortDirection.Ascending);
            }
        }
        
        private void deleteFieldButton_Click(object sender, EventArgs e)
        {
            // Removes every selected row; the remaining numbers are not renumbered, so gaps
            // remain, which addToFields handles by taking the maximum.
            foreach (DataGridViewRow selectedRow in fieldsGridView.SelectedRows)
            {
                fieldsGridView.Rows.Remove(selectedRow);
            }
        }
        #endregion
        
        #region Вкладка с задачами
        
        /// <summary>
        /// Lists the filters of the application's active project, not of activeProj; with no active
        /// project the combo keeps whatever items it had.
        /// </summary>
        private void fillTaskFilters()
        {
            PJ.Project activeProject = projectApp.ActiveProject;
            if (activeProject != null)
            {
                filterCombo.Items.Clear();
                foreach (string filter in activeProject.TaskFilterList) {
                    filterCombo.Items.Add(filter);
                }
                // Selects the first filter, then sets Text to the current filter name; with the
                // DropDownList style a text equal to an item selects that item.
                filterCombo.SelectedIndex = 0;
                filterCombo.Text = activeProject.CurrentFilter;
            }
        }
        
        private void filterCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The filter combo and its dialog button are usable only while filtering is on.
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
        
        /// <summary>
        /// Opens Project's own filter dialog and then reloads the list so newly defined filters
        /// appear; a COMException, raised when no project is open, is shown as a message instead of
        /// being passed on.
        /// </summary>
        private void filterMoreButton_Click(object sender, EventArgs e)
        {
            try
            {
                projectApp.Filters();
                fillTaskFilters();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                MessageBox.Show("Вам нужно открыть проект, чтобы получить список фильтров.", 
                                "Фильтры недоступны", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        
        #region Варианты распределения задач
        #region Общее
        
        /// <summary>
        /// Загрузка списков кураторов. Производится после выбора поля куратора
        /// в списке полей задачи
        /// </summary>
        private void loadCurators()
        {
            // Rebuilt on every call; it stays empty when no curator field is chosen or activeProj
            // is null.
            curatorEmails = new List<string>();
            
            // Drops repeated field values while curatorEmails keeps one copy of each; tasks
            // holding a, b, a and an empty value give [empty, a, b] after sorting.
            HashSet<string> fieldList = new HashSet<string>();
            
            ClientField curatorField = (ClientField)curatorFieldCombo.SelectedItem;
            if (curatorField != null)
            {
                if (activeProj != null)
                {
                    // Reads the chosen field from every task; null entries in the Tasks collection
                    // are skipped.
                    foreach(PJ.Task task in activeProj.Tasks)
                    {
                        if (task != null)
                        {
                            string email = task.GetField(curatorField.FieldId);
                            if (!fieldList.Contains(email))
                            {
                                fieldList.Add(email);
                                curatorEmails.Add(email);
                            }
                        }
                    }
                }
                curatorEmails.Sort();
            }
            
            // Теперь заполняем список
            taskDistributionList.Items.Clear();
            taskDistributionList.Items.Add(allCurators);
            foreach (string curatorEmail in curatorEmails)
                if (curatorEmail.Trim() != string.Empty)
                    taskDistributionList.Items.Add(curatorEmail);
        }
        
        /// <summary>
        /// Включаем и выключаем элементы управления, при этом проверяем, что хотя
        /// бы у одного из переключателей установлен выбор: если нет - выставляем на
        /// первый из них
        /// </summary>
        private void taskDistributionCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the curator radio here raises its CheckedChanged, which fills the curator
            // list; unchecking disables every control of the group.
            if (taskDistributionCheck.Checked)
            {
                taskDistributionCuratorRadio.Enabled = true;
                taskDistributionWorkerRadio.Enabled = true;
                taskDistributionList.Enabled = true;
                
                // Проверка, чтобы хотя бы один из радио-баттонов был выбран
                if (!taskDistributionCuratorRadio.Checked && !taskDistributionWorkerRadio.Checked)
                    taskDistributionCuratorRadio.Checked = true;
                
                // Включаем группу с полями кураторов
                if (taskDistributionCuratorRadio.Checked)
                    curatorFieldPanel.Enabled = true;
            }
            else
            {
                taskDistributionCuratorRadio.Enabled = false;
                taskDistributionWorkerRadio.Enabled = false;
                taskDistributionList.Enabled = false;
                curatorFieldPanel.Enabled = false;
            }
        }
        #endregion
        
        #region По файлам кураторов
        /// <summary>
        /// Здесь заполняем shared-часть экрана по распределению задач - 
        /// список кураторов
        /// </summary>
        private void taskDistributionCuratorRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Включаем группу с полями кураторов
            curatorFieldPanel.Enabled = true;
            // Создаем список полей задач
            if (curatorFieldCombo.Items.Count == 0)
            {
                // Built only while the combo is empty: text fields without calculated ones,
                // narrowed to enterprise fields or task Text fields judged by their constant name.
                List<ClientField> fields = TaskHelper.GetFieldList(
                    FieldDataTypeEnum.pjFieldText, false);
                
                foreach (ClientField field in 
                         fields.Where(f => f.Enterprise || f.ConstantName.StartsWith("pjTaskText")))
                    curatorFieldCombo.Items.Add(field);
                
                // Selecting index 0 raises curatorFieldCombo_SelectedIndexChanged, so on first
                // fill loadCurators runs here and again on the next line.
                curatorFieldCombo.SelectedIndex = 0;
            }
            
            // Заполняем список кураторов
            loadCurators();
        }
        
        /// <summary>
        /// Shows the all-workers entry followed by every resource name from loadResources; like the
        /// curator handler it runs on both checking and clearing.
        /// </summary>
        private void taskDistributionWorkerRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Выключаем группу с полями кураторов
            curatorFieldPanel.Enabled = false;
            
            taskDistributionList.Items.Clear();
            taskDistributionList.Items.Add(allWorkers);
            foreach (string workerName in resourceNames)
                taskDistributionList.Items.Add(workerName);
        }
        
        #region Обработка выделения элементов в списке рассылки

        /// <summary>
        /// Selects each saved recipient by name in the list the radio handler filled; every
        /// addition raises SelectedIndexChanged.
        /// </summary>
        private void selectTaskDistributionItems(RecipientSettings[] distributionList)
        {
            foreach (RecipientSettings recipient in distributionList)
            {
                taskDistributionList.SelectedItems.Add(recipient.Name);
            }
        }
        
        private void taskDistributionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag stops re-entry: the Clear and Add below raise SelectedIndexChanged again,
            // which would otherwise run this handler inside itself.
            if (!disableEvents)
            {
                disableEvents = true;
                
                // When the all-entry is part of the selection it becomes the only selected item;
                // selecting allCurators together with two addresses leaves only allCurators.
                if (taskDistributionCuratorRadio.Checked)
                {
                    // В любое время можно выбирать или выбираться должен только
                    // один вариант - "Все кураторы".
                    if (taskDistributionList.SelectedItems.Contains(allCurators))
                    {
                        taskDistributionList.SelectedItems.Clear();
                        taskDistributionList.SelectedItems.Add(allCurators);
                    }
                }
                else
                {
                    // То же для работникоы
                    if (taskDistributionList.SelectedItems.Contains(allWorkers))
                    {
                        taskDistributionList.SelectedItems.Clear();
                        taskDistributionList.SelectedItems.Add(allWorkers);
                    }
                }
                
                disableEvents = false;
            }
        }
        #endregion
        
        /// <summary>
        /// Reloads the curator list whenever the chosen field changes.
        /// </summary>
        private void curatorFieldCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Заполняем список кураторов
            loadCurators();
        }
        #endregion
        
        /// <summary>
        /// Получить список адресов рассылки в зависимости от выбранного типа
        /// распределения и отмеченных в списке кураторов или исполнителей.
        /// Если выбран один из вариантов "все...", то null.
        /// </summary>
        private RecipientSettings[] getSelectedTaskDistributionItems(TaskDistributionTypes distrType)
        {
            // No selection returns null, which okButton_Click stores as the distribution list.
            if (taskDistributionList.SelectedItems.Count == 0)
                return null;
            
            // The all-entry that matches the distribution type also means everyone, so this
            // returns null as well.
            if (((distrType == TaskDistributionTypes.Curator) &&
                taskDistributionList.SelectedItems.Contains(allCurators)) ||
                ((distrType == TaskDistributionTypes.WorkResource) &&
                 taskDistributionList.SelectedItems.Contains(allWorkers)))
                return null;
            
            // Otherwise one RecipientSettings is built per selected name, in list order; two
            // selected addresses give an array of two.
            RecipientSettings[] items = new RecipientSettings[taskDistributionList.SelectedItems.Count];
            int pos = 0;
            foreach (string item in taskDistributionList.SelectedItems)
            {
                RecipientSettings recipient = new RecipientSettings(item);
                items[pos] = recipient;
                pos++;
            }
            return items;
        }
        #endregion
        #endregion
        
        #region Вкладка с ресурсами
        
        /// <summary>
        /// Получаем из данных проекта информацию о всех ресурсах, что есть в
        /// проекте: списки имен ресурсов и групп ресурсов.
        /// </summary>
        /// <param name="proj">
        /// Текущий проект, ресурсы которого загружаются.
        /// </param>
        private void loadResources(PJ.Project proj)
        {
            // Both lists are rebuilt from the given project, and a null project leaves them empty;
            // the HashSets drop repeated names and groups, and both lists are sorted for display.
            resourceNames = new List<string>();
            resGroupNames = new List<string>();
            
            HashSet<string> namesList = new HashSet<string>();
            HashSet<string> groupsList = new HashSet<string>();
            
            if (proj != null)
            {
                // Null entries of Resources are skipped; each resource adds its group, so a group
                // shared by many resources appears once.
                foreach (PJ.Resource resource in proj.Resources)
                {
                    if (resource != null)
                    {
                        if (!namesList.Contains(resource.Name))
                        {
                            namesList.Add(resource.Name);
                            resourceNames.Add(resource.Name);
                        }
                        if (!groupsList.Contains(resource.Group))
                        {
                            groupsList.Add(resource.Group);
                            resGroupNames.Add(resource.Group);
                        }
                    }
                }
            }
            
            resourceNames.Sort();
            resGroupNames.Sort();
        }
        #endregion
        
        #region Вкладка работы с назначениями
        
        private void assnsSearchAllRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Only disables the list; its items and selection remain, but okButton_Click ignores
            // them while this radio is checked.
            assnsSearchList.Enabled = false;
        }
        
        private void assnsSearchResourcesRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Refilled on every change of the radio's state, which also clears any earlier
            // selection.
            assnsSearchList.Items.Clear();
            foreach (string resourceName in resourceNames)
                assnsSearchList.Items.Add(resourceName);
            assnsSearchList.Enabled = true;
        }
        
        private void assnsSearchGroupsRadio_CheckedChanged(object sender, EventArgs e)
        {
            assnsSearchList.Items.Clear();
            foreach (string resourceGroupName in resGroupNames)
                assnsSearchList.Items.Add(resourceGroupName);
            assnsSearchList.Enabled = true;
        }
        
        /// <summary>
        /// Items are selected by value in the list the radio handler has just filled.
        /// </summary>
        private void selectAssnSearchItems(string[] items)
        {
            foreach (string item in items)
            {
                assnsSearchList.SelectedItems.Add(item);
            }
        }
        
        private string[] getSelectedAssnSearchItems()
        {
            // Copies the selected strings in list order; no selection gives an empty array rather
            // than null.
            string[] items = new string[assnsSearchList.SelectedItems.Count];
            int pos = 0;
            foreach (string item in assnsSearchList.SelectedItems)
            {
                items[pos] = item;
                pos++;
            }
            return items;
        }
        #endregion
        
        #region Вкладка "Данные назначений"
        
        #region Диаграмма Ганта назначений
        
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
            
            // assnsSearchGroup follows the same either-checkbox rule that okButton_Click uses to
            // create AssignmentsData.
            assnsSearchGroup.Enabled = showTSDGanttCheck.Checked || showAssignmentFieldsCheck.Checked;
        }
        
        private void showAssignmentFieldsCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Repeats that rule so that either checkbox can switch the group.
            assnsSearchGroup.Enabled = showTSDGanttCheck.Checked || showAssignmentFieldsCheck.Checked;
        }

        private void tsdDurationProjectRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Reacts only when becoming checked; tsdDurationCustomRadio_CheckedChanged enables the
            // pickers in the opposite case.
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
            // Keeps start no later than finish by pulling the edited start back; with finish 10
            // March, a new start of 15 March becomes 10 March. The reassignment raises
            // ValueChanged again, which then changes nothing.
            if (tsdDurationFinishPicker.Value < tsdDurationStartPicker.Value)
                // дата начала периода поздже даты окончания
                tsdDurationStartPicker.Value = tsdDurationFinishPicker.Value;
        }
        
        private void tsdDurationFinishPicker_ValueChanged(object sender, EventArgs e)
        {
            // Mirror rule: a finish earlier than start is moved up to start.
            if (tsdDurationFinishPicker.Value < tsdDurationStartPicker.Value)
                // дата начала периода поздже даты окончания
                tsdDurationFinishPicker.Value = tsdDurationStartPicker.Value;
        }
        
        private void fillReportedTSDTypes()
        {
            // Work is added first, so index 0 makes it the default that a stored type can replace
            // in the constructor.
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)ReportedTimescaledDataTypes.Work, "Трудозатраты"));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)ReportedTimescaledDataTypes.Cost, "Затраты"));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)ReportedTimescaledDataTypes.BaselineWork, "Базовые трудозатраты"));
            tsdReportedDataTypeCombo.Items.Add(new TSDType((int)ReportedTimescaledDataTypes.BaselineCost, "Базовые затраты"));
            tsdReportedDataTypeCombo.SelectedIndex = 0;
        }
        
        private void fillRequestedTSDTypes()
        {
            // Actual work is added first and is the default requested type.
            tsdRequestedDataTypeCombo.Items.Add(new TSDType((int)RequestedTimescaledDataTypes.ActualWork, "Фактические трудозатраты"));
            tsdRequestedDataTypeCombo.Items.Add(new TSDType((int)RequestedTimescaledDataTypes.Work, "Трудозатраты"));
            tsdRequestedDataTypeCombo.SelectedIndex = 0;
        }
        
        private void tsdRequestDataCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Requested type and deviation are editable only while requested data is ticked.
            if (tsdRequestDataCheck.Checked)
            {
                tsdRequestedDataTypeCombo.Enabled = true;
                tsdShowDeviationCheck.Enabled = true;
            }
            else
            {
                tsdRequestedDataTypeCombo.Enabled = false;
                tsdShowDeviationCheck.Enabled = false;
            }
        }
        #endregion
        
        #region Строки изменения
        
        private void detalizationCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The row count counter is usable only while detailing is allowed.
            if (detalizationCheck.Checked)
                detalizationCapacityNumeric.Enabled = true;
            else
                detalizationCapacityNumeric.Enabled = false;
        }
        
        private void newAssnCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Both this handler and newResCheck_CheckedChanged recompute the import checkbox, so
            // it is enabled while either new assignments or new resources are allowed.
            newAssnCapacityNumeric.Enabled = newAssnCheck.Checked;
            importResFieldsCheck.Enabled = newResCheck.Checked || newAssnCheck.Checked;
        }
        
        private void newResCheck_CheckedChanged(object sender, EventArgs e)
        {
            newResCapacityNumeric.Enabled = newResCheck.Checked;
            importResFieldsCheck.Enabled = newResCheck.Checked || newAssnCheck.Checked;
        }
        #endregion
        #endregion

        /// <summary>
        /// Once the form is visible it is passed to PBApp.FixWindowLocation; its Location is also
        /// bound to the SchemaSettingsLocation setting in InitializeComponent.
        /// </summary>
        void FrmSchemaSettings_Shown(object sender, EventArgs e)
        {
            PBApp.FixWindowLocation(this);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for components such as formErrors, released by Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the component container on explicit disposal before the base form cleans up its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five tabs and their controls; settings read by the code above: okButton
        /// returns DialogResult.OK, the field type and number columns are hidden, the summary
        /// column offers summaryIgnore and summaryImport, the counters range 1 to 20 with default
        /// 5, and Location is bound to Properties.Settings.Default.SchemaSettingsLocation with
        /// updates on each change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label10;
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.tabDescription = new System.Windows.Forms.TabPage();
            this.reporterInstructionText = new System.Windows.Forms.TextBox();
            this.descriptionText = new System.Windows.Forms.TextBox();
            this.tabColumns = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.deleteFieldButton = new System.Windows.Forms.Button();
            this.fieldDownButton = new System.Windows.Forms.Button();
            this.fieldUpButton = new System.Windows.Forms.Button();
            this.fieldsGridView = new System.Windows.Forms.DataGridView();
            this.fieldsTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fieldsNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fieldsAliasColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fieldsReadOnlyColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.fieldsSummaryColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.fieldsNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addToFieldsButton = new System.Windows.Forms.Button();
            this.availFieldsList = new System.Windows.Forms.ListBox();
            this.showCalcFieldsCheck = new System.Windows.Forms.CheckBox();
            this.availFieldTypesCombo = new System.Windows.Forms.ComboBox();
            this.tabTasks = new System.Windows.Forms.TabPage();
            this.taskDistributionGroup = new System.Windows.Forms.GroupBox();
            this.curatorFieldPanel = new System.Windows.Forms.Panel();
            this.curatorFieldCombo = new System.Windows.Forms.ComboBox();
            this.taskDistributionList = new System.Windows.Forms.ListBox();
            this.taskDistributionWorkerRadio = new System.Windows.Forms.RadioButton();
            this.taskDistributionCuratorRadio = new System.Windows.Forms.RadioButton();
            this.taskDistributionCheck = new System.Windows.Forms.CheckBox();
            this.filterGroup = new System.Windows.Forms.GroupBox();
            this.filterMoreButton = new System.Windows.Forms.Button();
            this.filterCombo = new System.Windows.Forms.ComboBox();
            this.filterCheck = new System.Windows.Forms.CheckBox();
            this.tabTSD = new System.Windows.Forms.TabPage();
            this.showAssignmentFieldsCheck = new System.Windows.Forms.CheckBox();
            this.showTSDGanttCheck = new System.Windows.Forms.CheckBox();
            this.tsdResourceDataGroup = new System.Windows.Forms.GroupBox();
            this.tsdShowDeviationCheck = new System.Windows.Forms.CheckBox();
            this.tsdRequestedDataTypeCombo = new System.Windows.Forms.ComboBox();
            this.tsdRequestDataCheck = new System.Windows.Forms.CheckBox();
            this.tsdReportedDataTypeCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tsdDimensionGroup = new System.Windows.Forms.GroupBox();
            this.tsdDimensionDayRadio = new System.Windows.Forms.RadioButton();
            this.tsdDimensionWeekRadio = new System.Windows.Forms.RadioButton();
            this.tsdDimensionMonthRadio = new System.Windows.Forms.RadioButton();
            this.tsdDurationGroup = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tsdDurationFinishPicker = new System.Windows.Forms.DateTimePicker();
            this.tsdDurationStartPicker = new System.Windows.Forms.DateTimePicker();
            this.tsdDurationCustomRadio = new System.Windows.Forms.RadioButton();
            this.tsdDurationProjectRadio = new System.Windows.Forms.RadioButton();
            this.assnsSearchGroup = new System.Windows.Forms.GroupBox();
            this.assnsSearchList = new System.Windows.Forms.ListBox();
            this.assnsSearchGroupsRadio = new System.Windows.Forms.RadioButton();
            this.assnsSearchResourcesRadio = new System.Windows.Forms.RadioButton();
            this.assnsSearchAllRadio = new System.Windows.Forms.RadioButton();
            this.tabOther = new System.Windows.Forms.TabPage();
            this.importResFieldsCheck = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.newResCapacityNumeric = new System.Windows.Forms.NumericUpDown();
            this.newAssnCapacityNumeric = new System.Windows.Forms.NumericUpDown();
            this.detalizationCapacityNumeric = new System.Windows.Forms.NumericUpDown();
            this.newResCheck = new System.Windows.Forms.CheckBox();
            this.newAssnCheck = new System.Windows.Forms.CheckBox();
            this.detalizationCheck = new System.Windows.Forms.CheckBox();
            this.nameText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.formErrors = new System.Windows.Forms.ErrorProvider(this.components);
            label9 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            this.mainTabControl.SuspendLayout();
            this.tabDescription.SuspendLayout();
            this.tabColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).BeginInit();
            this.tabTasks.SuspendLayout();
            this.taskDistributionGroup.SuspendLayout();
            this.curatorFieldPanel.SuspendLayout();
            this.filterGroup.SuspendLayout();
            this.tabTSD.SuspendLayout();
            this.tsdResourceDataGroup.SuspendLayout();
            this.tsdDimensionGroup.SuspendLayout();
            this.tsdDurationGroup.SuspendLayout();
            this.assnsSearchGroup.SuspendLayout();
            this.tabOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newResCapacityNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newAssnCapacityNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detalizationCapacityNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(3, 6);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(136, 13);
            label9.TabIndex = 4;
            label9.Text = "Поле для e-mail куратора:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(11, 8);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 13);
            label2.TabIndex = 2;
            label2.Text = "Комментарий:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(11, 212);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(170, 13);
            label10.TabIndex = 4;
            label10.Text = "Инструкция для заполняющего:";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(324, 480);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(405, 480);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Отменить";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.tabDescription);
            this.mainTabControl.Controls.Add(this.tabColumns);
            this.mainTabControl.Controls.Add(this.tabTasks);
            this.mainTabControl.Controls.Add(this.tabTSD);
            this.mainTabControl.Controls.Add(this.tabOther);
            this.mainTabControl.Location = new System.Drawing.Point(12, 32);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(468, 442);
            this.mainTabControl.TabIndex = 2;
            // 
            // tabDescription
            // 
            this.tabDescription.Controls.Add(this.reporterInstructionText);
            this.tabDescription.Controls.Add(label10);
            this.tabDescription.Controls.Add(this.descriptionText);
            this.tabDescription.Controls.Add(label2);
            this.tabDescription.Location = new System.Drawing.Point(4, 22);
            this.tabDescription.Name = "tabDescription";
            this.tabDescription.Padding = new System.Windows.Forms.Padding(8);
            this.tabDescription.Size = new System.Drawing.Size(460, 416);
            this.tabDescription.TabIndex = 0;
            this.tabDescription.Text = "Описание";
            this.tabDescription.UseVisualStyleBackColor = true;
            // 
            // reporterInstructionText
            // 
            this.reporterInstructionText.AcceptsReturn = true;
            this.reporterInstructionText.Location = new System.Drawing.Point(11, 228);
            this.reporterInstructionText.Multiline = true;
            this.reporterInstructionText.Name = "reporterInstructionText";
            this.reporterInstructionText.Size = new System.Drawing.Size(438, 165);
            this.reporterInstructionText.TabIndex = 5;
            // 
            // descriptionText
            // 
            this.descriptionText.AcceptsReturn = true;
            this.descriptionText.Location = new System.Drawing.Point(11, 24);
            this.descriptionText.Multiline = true;
            this.descriptionText.Name = "descriptionText";
            this.descriptionText.Size = new System.Drawing.Size(438, 165);
            this.descriptionText.TabIndex = 3;
            // 
            // tabColumns
            // 
            this.tabColumns.Controls.Add(this.label5);
            this.tabColumns.Controls.Add(this.deleteFieldButton);
            this.tabColumns.Controls.Add(this.fieldDownButton);
            this.tabColumns.Controls.Add(this.fieldUpButton);
            this.tabColumns.Controls.Add(this.fieldsGridView);
            this.tabColumns.Controls.Add(this.addToFieldsButton);
            this.tabColumns.Controls.Add(this.availFieldsList);
            this.tabColumns.Controls.Add(this.showCalcFieldsCheck);
            this.tabColumns.Controls.Add(this.availFieldTypesCombo);
            this.tabColumns.Location = new System.Drawing.Point(4, 22);
            this.tabColumns.Name = "tabColumns";
            this.tabColumns.Padding = new System.Windows.Forms.Padding(8);
            this.tabColumns.Size = new System.Drawing.Size(460, 416);
            this.tabColumns.TabIndex = 1;
            this.tabColumns.Text = "Столбцы";
            this.tabColumns.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Тип столбца:";
            // 
            // deleteFieldButton
            // 
            this.deleteFieldButton.Enabled = false;
            this.deleteFieldButton.Location = new System.Drawing.Point(374, 360);
            this.deleteFieldButton.Name = "deleteFieldButton";
            this.deleteFieldButton.Size = new System.Drawing.Size(75, 23);
            this.deleteFieldButton.TabIndex = 7;
            this.deleteFieldButton.Text = "Удалить";
            this.deleteFieldButton.UseVisualStyleBackColor = true;
            this.deleteFieldButton.Click += new System.EventHandler(this.deleteFieldButton_Click);
            // 
            // fieldDownButton
            // 
            this.fieldDownButton.Enabled = false;
            this.fieldDownButton.Location = new System.Drawing.Point(92, 360);
            this.fieldDownButton.Name = "fieldDownButton";
            this.fieldDownButton.Size = new System.Drawing.Size(75, 23);
            this.fieldDownButton.TabIndex = 6;
            this.fieldDownButton.Text = "Вниз";
            this.fieldDownButton.UseVisualStyleBackColor = true;
            this.fieldDownButton.Click += new System.EventHandler(this.fieldDownButton_Click);
            // 
            // fieldUpButton
            // 
            this.fieldUpButton.Enabled = false;
            this.fieldUpButton.Location = new System.Drawing.Point(11, 360);
            this.fieldUpButton.Name = "fieldUpButton";
            this.fieldUpButton.Size = new System.Drawing.Size(75, 23);
            this.fieldUpButton.TabIndex = 5;
            this.fieldUpButton.Text = "Вверх";
            this.fieldUpButton.UseVisualStyleBackColor = true;
            this.fieldUpButton.Click += new System.EventHandler(this.fieldUpButton_Click);
            // 
            // fieldsGridView
            // 
            this.fieldsGridView.AllowUserToAddRows = false;
            this.fieldsGridView.AllowUserToDeleteRows = false;
            this.fieldsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fieldsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fieldsTypeColumn,
            this.fieldsNameColumn,
            this.fieldsAliasColumn,
            this.fieldsReadOnlyColumn,
            this.fieldsSummaryColumn,
            this.fieldsNumberColumn});
            this.fieldsGridView.Location = new System.Drawing.Point(11, 172);
            this.fieldsGridView.Name = "fieldsGridView";
            this.fieldsGridView.RowHeadersVisible = false;
            this.fieldsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fieldsGridView.Size = new System.Drawing.Size(438, 182);
            this.fieldsGridView.TabIndex = 4;
            this.fieldsGridView.SelectionChanged += new System.EventHandler(this.fieldsGridView_SelectionChanged);
            // 
            // fieldsTypeColumn
            // 
            this.fieldsTypeColumn.HeaderText = "pjField";
            this.fieldsTypeColumn.Name = "fieldsTypeColumn";
            this.fieldsTypeColumn.ReadOnly = true;
            this.fieldsTypeColumn.Visible = false;
            // 
            // fieldsNameColumn
            // 
            this.fieldsNameColumn.FillWeight = 28F;
            this.fieldsNameColumn.HeaderText = "Столбец";
            this.fieldsNameColumn.Name = "fieldsNameColumn";
            this.fieldsNameColumn.ReadOnly = true;
            this.fieldsNameColumn.Width = 122;
            // 
            // fieldsAliasColumn
            // 
            this.fieldsAliasColumn.FillWeight = 28F;
            this.fieldsAliasColumn.HeaderText = "Заголовок";
            this.fieldsAliasColumn.Name = "fieldsAliasColumn";
            this.fieldsAliasColumn.ReadOnly = true;
            this.fieldsAliasColumn.Width = 122;
            // 
            // fieldsReadOnlyColumn
            // 
            this.fieldsReadOnlyColumn.FillWeight = 16F;
            this.fieldsReadOnlyColumn.HeaderText = "Загружать";
            this.fieldsReadOnlyColumn.Name = "fieldsReadOnlyColumn";
            this.fieldsReadOnlyColumn.Width = 69;
            // 
            // fieldsSummaryColumn
            // 
            this.fieldsSummaryColumn.FillWeight = 28F;
            this.fieldsSummaryColumn.HeaderText = "Суммарные";
            this.fieldsSummaryColumn.Items.AddRange(new object[] {
            summaryIgnore,
            summaryImport});
            this.fieldsSummaryColumn.Name = "fieldsSummaryColumn";
            this.fieldsSummaryColumn.Width = 122;
            // 
            // fieldsNumberColumn
            // 
            this.fieldsNumberColumn.HeaderText = "number";
            this.fieldsNumberColumn.Name = "fieldsNumberColumn";
            this.fieldsNumberColumn.Visible = false;
            // 
            // addToFieldsButton
            // 
            this.addToFieldsButton.Enabled = false;
            this.addToFieldsButton.Location = new System.Drawing.Point(234, 138);
            this.addToFieldsButton.Name = "addToFieldsButton";
            this.addToFieldsButton.Size = new System.Drawing.Size(118, 23);
            this.addToFieldsButton.TabIndex = 3;
            this.addToFieldsButton.Text = "Добавить в схему";
            this.addToFieldsButton.UseVisualStyleBackColor = true;
            this.addToFieldsButton.Click += new System.EventHandler(this.addToFieldsButton_Click);
            // 
            // availFieldsList
            // 
            this.availFieldsList.FormattingEnabled = true;
            this.availFieldsList.HorizontalScrollbar = true;
            this.availFieldsList.Location = new System.Drawing.Point(149, 11);
            this.availFieldsList.Name = "availFieldsList";
            this.availFieldsList.Size = new System.Drawing.Size(300, 121);
            this.availFieldsList.TabIndex = 2;
            this.availFieldsList.SelectedIndexChanged += new System.EventHandler(this.availFieldsList_SelectedIndexChanged);
            this.availFieldsList.DoubleClick += new System.EventHandler(this.availFieldsList_DoubleClick);
            // 
            // showCalcFieldsCheck
            // 
            this.showCalcFieldsCheck.AutoSize = true;
            this.showCalcFieldsCheck.Location = new System.Drawing.Point(11, 52);
            this.showCalcFieldsCheck.Name = "showCalcFieldsCheck";
            this.showCalcFieldsCheck.Size = new System.Drawing.Size(132, 17);
            this.showCalcFieldsCheck.TabIndex = 1;
            this.showCalcFieldsCheck.Text = "Показать расчетные";
            this.showCalcFieldsCheck.UseVisualStyleBackColor = true;
            this.showCalcFieldsCheck.CheckedChanged += new System.EventHandler(this.showCalcFieldsCheck_CheckedChanged);
            // 
            // availFieldTypesCombo
            // 
            this.availFieldTypesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.availFieldTypesCombo.FormattingEnabled = true;
            this.availFieldTypesCombo.Location = new System.Drawing.Point(11, 25);
            this.availFieldTypesCombo.MaxDropDownItems = 10;
            this.availFieldTypesCombo.Name = "availFieldTypesCombo";
            this.availFieldTypesCombo.Size = new System.Drawing.Size(132, 21);
            this.availFieldTypesCombo.TabIndex = 0;
            this.availFieldTypesCombo.SelectedIndexChanged += new System.EventHandler(this.availFieldTypesCombo_SelectedIndexChanged);
            // 
            // tabTasks
            // 
            this.tabTasks.Controls.Add(this.taskDistributionGroup);
            this.tabTasks.Controls.Add(this.filterGroup);
            this.tabTasks.Location = new System.Drawing.Point(4, 22);
            this.tabTasks.Name = "tabTasks";
            this.tabTasks.Padding = new System.Windows.Forms.Padding(8);
            this.tabTasks.Size = new System.Drawing.Size(460, 416);
            this.tabTasks.TabIndex = 2;
            this.tabTasks.Text = "Задачи";
            this.tabTasks.UseVisualStyleBackColor = true;
            // 
            // taskDistributionGroup
            // 
            this.taskDistributionGroup.Controls.Add(this.curatorFieldPanel);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionList);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionWorkerRadio);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionCuratorRadio);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionCheck);
            this.taskDistributionGroup.Location = new System.Drawing.Point(11, 98);
            this.taskDistributionGroup.Name = "taskDistributionGroup";
            this.taskDistributionGroup.Size = new System.Drawing.Size(438, 181);
            this.taskDistributionGroup.TabIndex = 1;
            this.taskDistributionGroup.TabStop = false;
            this.taskDistributionGroup.Text = "Распределение задач";
            // 
            // curatorFieldPanel
            // 
            this.curatorFieldPanel.Controls.Add(this.curatorFieldCombo);
            this.curatorFieldPanel.Controls.Add(label9);
            this.curatorFieldPanel.Enabled = false;
            this.curatorFieldPanel.Location = new System.Drawing.Point(6, 134);
            this.curatorFieldPanel.Name = "curatorFieldPanel";
            this.curatorFieldPanel.Size = new System.Drawing.Size(425, 33);
            this.curatorFieldPanel.TabIndex = 6;
            // 
            // curatorFieldCombo
            // 
            this.curatorFieldCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.curatorFieldCombo.FormattingEnabled = true;
            this.curatorFieldCombo.Location = new System.Drawing.Point(161, 3);
            this.curatorFieldCombo.Name = "curatorFieldCombo";
            this.curatorFieldCombo.Size = new System.Drawing.Size(257, 21);
            this.curatorFieldCombo.TabIndex = 5;
            this.curatorFieldCombo.SelectedIndexChanged += new System.EventHandler(this.curatorFieldCombo_SelectedIndexChanged);
            // 
            // taskDistributionList
            // 
            this.taskDistributionList.Enabled = false;
            this.taskDistributionList.FormattingEnabled = true;
            this.taskDistributionList.Items.AddRange(new object[] {
            "[Кураторы и исполнители]"});
            this.taskDistributionList.Location = new System.Drawing.Point(168, 46);
            this.taskDistributionList.Name = "taskDistributionList";
            this.taskDistributionList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.taskDistributionList.Size = new System.Drawing.Size(256, 82);
            this.taskDistributionList.TabIndex = 3;
            this.taskDistributionList.SelectedIndexChanged += new System.EventHandler(this.taskDistributionList_SelectedIndexChanged);
            // 
            // taskDistributionWorkerRadio
            // 
            this.taskDistributionWorkerRadio.AutoSize = true;
            this.taskDistributionWorkerRadio.Enabled = false;
            this.taskDistributionWorkerRadio.Location = new System.Drawing.Point(6, 69);
            this.taskDistributionWorkerRadio.Name = "taskDistributionWorkerRadio";
            this.taskDistributionWorkerRadio.Size = new System.Drawing.Size(156, 17);
            this.taskDistributionWorkerRadio.TabIndex = 2;
            this.taskDistributionWorkerRadio.Text = "По файлам исполнителей";
            this.taskDistributionWorkerRadio.UseVisualStyleBackColor = true;
            this.taskDistributionWorkerRadio.CheckedChanged += new System.EventHandler(this.taskDistributionWorkerRadio_CheckedChanged);
            // 
            // taskDistributionCuratorRadio
            // 
            this.taskDistributionCuratorRadio.AutoSize = true;
            this.taskDistributionCuratorRadio.Enabled = false;
            this.taskDistributionCuratorRadio.Location = new System.Drawing.Point(7, 46);
            this.taskDistributionCuratorRadio.Name = "taskDistributionCuratorRadio";
            this.taskDistributionCuratorRadio.Size = new System.Drawing.Size(137, 17);
            this.taskDistributionCuratorRadio.TabIndex = 1;
            this.taskDistributionCuratorRadio.Text = "По файлам кураторов";
            this.taskDistributionCuratorRadio.UseVisualStyleBackColor = true;
            this.taskDistributionCuratorRadio.CheckedChanged += new System.EventHandler(this.taskDistributionCuratorRadio_CheckedChanged);
            // 
            // taskDistributionCheck
            // 
            this.taskDistributionCheck.AutoSize = true;
            this.taskDistributionCheck.Location = new System.Drawing.Point(7, 20);
            this.taskDistributionCheck.Name = "taskDistributionCheck";
            this.taskDistributionCheck.Size = new System.Drawing.Size(136, 17);
            this.taskDistributionCheck.TabIndex = 0;
            this.taskDistributionCheck.Text = "Распределять задачи";
            this.taskDistributionCheck.UseVisualStyleBackColor = true;
            this.taskDistributionCheck.CheckedChanged += new System.EventHandler(this.taskDistributionCheck_CheckedChanged);
            // 
            // filterGroup
            // 
            this.filterGroup.Controls.Add(this.filterMoreButton);
            this.filterGroup.Controls.Add(this.filterCombo);
            this.filterGroup.Controls.Add(this.filterCheck);
            this.filterGroup.Location = new System.Drawing.Point(11, 11);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(438, 81);
            this.filterGroup.TabIndex = 0;
            this.filterGroup.TabStop = false;
            this.filterGroup.Text = "Фильтр задач";
            // 
            // filterMoreButton
            // 
            this.filterMoreButton.Enabled = false;
            this.filterMoreButton.Location = new System.Drawing.Point(291, 40);
            this.filterMoreButton.Name = "filterMoreButton";
            this.filterMoreButton.Size = new System.Drawing.Size(75, 23);
            this.filterMoreButton.TabIndex = 2;
            this.filterMoreButton.Text = "Еще...";
            this.filterMoreButton.UseVisualStyleBackColor = true;
            this.filterMoreButton.Click += new System.EventHandler(this.filterMoreButton_Click);
            // 
            // filterCombo
            // 
            this.filterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterCombo.Enabled = false;
            this.filterCombo.FormattingEnabled = true;
            this.filterCombo.Location = new System.Drawing.Point(6, 42);
            this.filterCombo.Name = "filterCombo";
            this.filterCombo.Size = new System.Drawing.Size(279, 21);
            this.filterCombo.TabIndex = 1;
            // 
            // filterCheck
            // 
            this.filterCheck.AutoSize = true;
            this.filterCheck.Location = new System.Drawing.Point(6, 19);
            this.filterCheck.Name = "filterCheck";
            this.filterCheck.Size = new System.Drawing.Size(115, 17);
            this.filterCheck.TabIndex = 0;
            this.filterCheck.Text = "Включить фильтр";
            this.filterCheck.UseVisualStyleBackColor = true;
            this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
            // 
            // tabTSD
            // 
            this.tabTSD.Controls.Add(this.showAssignmentFieldsCheck);
            this.tabTSD.Controls.Add(this.showTSDGanttCheck);
            this.tabTSD.Controls.Add(this.tsdResourceDataGroup);
            this.tabTSD.Controls.Add(this.tsdDimensionGroup);
            this.tabTSD.Controls.Add(this.tsdDurationGroup);
            this.tabTSD.Controls.Add(this.assnsSearchGroup);
            this.tabTSD.Location = new System.Drawing.Point(4, 22);
            this.tabTSD.Name = "tabTSD";
            this.tabTSD.Padding = new System.Windows.Forms.Padding(8);
            this.tabTSD.Size = new System.Drawing.Size(460, 416);
            this.tabTSD.TabIndex = 3;
            this.tabTSD.Text = "Данные назначений";
            this.tabTSD.UseVisualStyleBackColor = true;
            // 
            // showAssignmentFieldsCheck
            // 
            this.showAssignmentFieldsCheck.AutoSize = true;
            this.showAssignmentFieldsCheck.Location = new System.Drawing.Point(11, 248);
            this.showAssignmentFieldsCheck.Name = "showAssignmentFieldsCheck";
            this.showAssignmentFieldsCheck.Size = new System.Drawing.Size(177, 17);
            this.showAssignmentFieldsCheck.TabIndex = 4;
            this.showAssignmentFieldsCheck.Text = "Отображать поля назначений";
            this.showAssignmentFieldsCheck.UseVisualStyleBackColor = true;
            this.showAssignmentFieldsCheck.CheckedChanged += new System.EventHandler(this.showAssignmentFieldsCheck_CheckedChanged);
            // 
            // showTSDGanttCheck
            // 
            this.showTSDGanttCheck.AutoSize = true;
            this.showTSDGanttCheck.Location = new System.Drawing.Point(11, 11);
            this.showTSDGanttCheck.Name = "showTSDGanttCheck";
            this.showTSDGanttCheck.Size = new System.Drawing.Size(283, 17);
            this.showTSDGanttCheck.TabIndex = 0;
            this.showTSDGanttCheck.Text = "Отображать диаграмму Ганта и данные за период";
            this.showTSDGanttCheck.UseVisualStyleBackColor = true;
            this.showTSDGanttCheck.CheckedChanged += new System.EventHandler(this.showTSDGanttCheck_CheckedChanged);
            // 
            // tsdResourceDataGroup
            // 
            this.tsdResourceDataGroup.Controls.Add(this.tsdShowDeviationCheck);
            this.tsdResourceDataGroup.Controls.Add(this.tsdRequestedDataTypeCombo);
            this.tsdResourceDataGroup.Controls.Add(this.tsdRequestDataCheck);
            this.tsdResourceDataGroup.Controls.Add(this.tsdReportedDataTypeCombo);
            this.tsdResourceDataGroup.Controls.Add(this.label4);
            this.tsdResourceDataGroup.Enabled = false;
            this.tsdResourceDataGroup.Location = new System.Drawing.Point(11, 128);
            this.tsdResourceDataGroup.Name = "tsdResourceDataGroup";
            this.tsdResourceDataGroup.Size = new System.Drawing.Size(438, 114);
            this.tsdResourceDataGroup.TabIndex = 3;
            this.tsdResourceDataGroup.TabStop = false;
            this.tsdResourceDataGroup.Text = "Данные ресурсов";
            // 
            // tsdShowDeviationCheck
            // 
            this.tsdShowDeviationCheck.AutoSize = true;
            this.tsdShowDeviationCheck.Enabled = false;
            this.tsdShowDeviationCheck.Location = new System.Drawing.Point(11, 76);
            this.tsdShowDeviationCheck.Name = "tsdShowDeviationCheck";
            this.tsdShowDeviationCheck.Size = new System.Drawing.Size(143, 17);
            this.tsdShowDeviationCheck.TabIndex = 4;
            this.tsdShowDeviationCheck.Text = "Вычислять отклонение";
            this.tsdShowDeviationCheck.UseVisualStyleBackColor = true;
            // 
            // tsdRequestedDataTypeCombo
            // 
            this.tsdRequestedDataTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsdRequestedDataTypeCombo.Enabled = false;
            this.tsdRequestedDataTypeCombo.FormattingEnabled = true;
            this.tsdRequestedDataTypeCombo.Location = new System.Drawing.Point(164, 46);
            this.tsdRequestedDataTypeCombo.Name = "tsdRequestedDataTypeCombo";
            this.tsdRequestedDataTypeCombo.Size = new System.Drawing.Size(191, 21);
            this.tsdRequestedDataTypeCombo.TabIndex = 3;
            // 
            // tsdRequestDataCheck
            // 
            this.tsdRequestDataCheck.AutoSize = true;
            this.tsdRequestDataCheck.Location = new System.Drawing.Point(11, 48);
            this.tsdRequestDataCheck.Name = "tsdRequestDataCheck";
            this.tsdRequestDataCheck.Size = new System.Drawing.Size(106, 17);
            this.tsdRequestDataCheck.TabIndex = 2;
            this.tsdRequestDataCheck.Text = "Редактировать:";
            this.tsdRequestDataCheck.UseVisualStyleBackColor = true;
            this.tsdRequestDataCheck.CheckedChanged += new System.EventHandler(this.tsdRequestDataCheck_CheckedChanged);
            // 
            // tsdReportedDataTypeCombo
            // 
            this.tsdReportedDataTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsdReportedDataTypeCombo.FormattingEnabled = true;
            this.tsdReportedDataTypeCombo.Location = new System.Drawing.Point(164, 19);
            this.tsdReportedDataTypeCombo.Name = "tsdReportedDataTypeCombo";
            this.tsdReportedDataTypeCombo.Size = new System.Drawing.Size(191, 21);
            this.tsdReportedDataTypeCombo.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Выводить:";
            // 
            // tsdDimensionGroup
            // 
            this.tsdDimensionGroup.Controls.Add(this.tsdDimensionDayRadio);
            this.tsdDimensionGroup.Controls.Add(this.tsdDimensionWeekRadio);
            this.tsdDimensionGroup.Controls.Add(this.tsdDimensionMonthRadio);
            this.tsdDimensionGroup.Enabled = false;
            this.tsdDimensionGroup.Location = new System.Drawing.Point(308, 34);
            this.tsdDimensionGroup.Name = "tsdDimensionGroup";
            this.tsdDimensionGroup.Size = new System.Drawing.Size(141, 88);
            this.tsdDimensionGroup.TabIndex = 2;
            this.tsdDimensionGroup.TabStop = false;
            this.tsdDimensionGroup.Text = "Деление периода";
            // 
            // tsdDimensionDayRadio
            // 
            this.tsdDimensionDayRadio.AutoSize = true;
            this.tsdDimensionDayRadio.Location = new System.Drawing.Point(6, 65);
            this.tsdDimensionDayRadio.Name = "tsdDimensionDayRadio";
            this.tsdDimensionDayRadio.Size = new System.Drawing.Size(52, 17);
            this.tsdDimensionDayRadio.TabIndex = 2;
            this.tsdDimensionDayRadio.TabStop = true;
            this.tsdDimensionDayRadio.Text = "День";
            this.tsdDimensionDayRadio.UseVisualStyleBackColor = true;
            // 
            // tsdDimensionWeekRadio
            // 
            this.tsdDimensionWeekRadio.AutoSize = true;
            this.tsdDimensionWeekRadio.Checked = true;
            this.tsdDimensionWeekRadio.Location = new System.Drawing.Point(6, 42);
            this.tsdDimensionWeekRadio.Name = "tsdDimensionWeekRadio";
            this.tsdDimensionWeekRadio.Size = new System.Drawing.Size(63, 17);
            this.tsdDimensionWeekRadio.TabIndex = 1;
            this.tsdDimensionWeekRadio.TabStop = true;
            this.tsdDimensionWeekRadio.Text = "Неделя";
            this.tsdDimensionWeekRadio.UseVisualStyleBackColor = true;
            // 
            // tsdDimensionMonthRadio
            // 
            this.tsdDimensionMonthRadio.AutoSize = true;
            this.tsdDimensionMonthRadio.Location = new System.Drawing.Point(6, 19);
            this.tsdDimensionMonthRadio.Name = "tsdDimensionMonthRadio";
            this.tsdDimensionMonthRadio.Size = new System.Drawing.Size(58, 17);
            this.tsdDimensionMonthRadio.TabIndex = 0;
            this.tsdDimensionMonthRadio.TabStop = true;
            this.tsdDimensionMonthRadio.Text = "Месяц";
            this.tsdDimensionMonthRadio.UseVisualStyleBackColor = true;
            // 
            // tsdDurationGroup
            // 
            this.tsdDurationGroup.Controls.Add(this.label6);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationFinishPicker);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationStartPicker);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationCustomRadio);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationProjectRadio);
            this.tsdDurationGroup.Enabled = false;
            this.tsdDurationGroup.Location = new System.Drawing.Point(11, 34);
            this.tsdDurationGroup.Name = "tsdDurationGroup";
            this.tsdDurationGroup.Size = new System.Drawing.Size(281, 88);
            this.tsdDurationGroup.TabIndex = 1;
            this.tsdDurationGroup.TabStop = false;
            this.tsdDurationGroup.Text = "Длительность периода";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(179, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(12, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "–";
            // 
            // tsdDurationFinishPicker
            // 
            this.tsdDurationFinishPicker.Enabled = false;
            this.tsdDurationFinishPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.tsdDurationFinishPicker.Location = new System.Drawing.Point(192, 44);
            this.tsdDurationFinishPicker.Name = "tsdDurationFinishPicker";
            this.tsdDurationFinishPicker.Size = new System.Drawing.Size(80, 20);
            this.tsdDurationFinishPicker.TabIndex = 3;
            this.tsdDurationFinishPicker.ValueChanged += new System.EventHandler(this.tsdDurationFinishPicker_ValueChanged);
            // 
            // tsdDurationStartPicker
            // 
            this.tsdDurationStartPicker.Enabled = false;
            this.tsdDurationStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.tsdDurationStartPicker.Location = new System.Drawing.Point(99, 44);
            this.tsdDurationStartPicker.Name = "tsdDurationStartPicker";
            this.tsdDurationStartPicker.Size = new System.Drawing.Size(80, 20);
            this.tsdDurationStartPicker.TabIndex = 2;
            this.tsdDurationStartPicker.ValueChanged += new System.EventHandler(this.tsdDurationStartPicker_ValueChanged);
            // 
            // tsdDurationCustomRadio
            // 
            this.tsdDurationCustomRadio.AutoSize = true;
            this.tsdDurationCustomRadio.Location = new System.Drawing.Point(7, 44);
            this.tsdDurationCustomRadio.Name = "tsdDurationCustomRadio";
            this.tsdDurationCustomRadio.Size = new System.Drawing.Size(64, 17);
            this.tsdDurationCustomRadio.TabIndex = 1;
            this.tsdDurationCustomRadio.TabStop = true;
            this.tsdDurationCustomRadio.Text = "Задать:";
            this.tsdDurationCustomRadio.UseVisualStyleBackColor = true;
            this.tsdDurationCustomRadio.CheckedChanged += new System.EventHandler(this.tsdDurationCustomRadio_CheckedChanged);
            // 
            // tsdDurationProjectRadio
            // 
            this.tsdDurationProjectRadio.AutoSize = true;
            this.tsdDurationProjectRadio.Checked = true;
            this.tsdDurationProjectRadio.Location = new System.Drawing.Point(7, 20);
            this.tsdDurationProjectRadio.Name = "tsdDurationProjectRadio";
            this.tsdDurationProjectRadio.Size = new System.Drawing.Size(88, 17);
            this.tsdDurationProjectRadio.TabIndex = 0;
            this.tsdDurationProjectRadio.TabStop = true;
            this.tsdDurationProjectRadio.Text = "Весь проект";
            this.tsdDurationProjectRadio.UseVisualStyleBackColor = true;
            this.tsdDurationProjectRadio.CheckedChanged += new System.EventHandler(this.tsdDurationProjectRadio_CheckedChanged);
            // 
            // assnsSearchGroup
            // 
            this.assnsSearchGroup.Controls.Add(this.assnsSearchList);
            this.assnsSearchGroup.Controls.Add(this.assnsSearchGroupsRadio);
            this.assnsSearchGroup.Controls.Add(this.assnsSearchResourcesRadio);
            this.assnsSearchGroup.Controls.Add(this.assnsSearchAllRadio);
            this.assnsSearchGroup.Enabled = false;
            this.assnsSearchGroup.Location = new System.Drawing.Point(11, 271);
            this.assnsSearchGroup.Name = "assnsSearchGroup";
            this.assnsSearchGroup.Size = new System.Drawing.Size(438, 135);
            this.assnsSearchGroup.TabIndex = 5;
            this.assnsSearchGroup.TabStop = false;
            this.assnsSearchGroup.Text = "Отображаемые ресурсы";
            // 
            // assnsSearchList
            // 
            this.assnsSearchList.Enabled = false;
            this.assnsSearchList.FormattingEnabled = true;
            this.assnsSearchList.Items.AddRange(new object[] {
            "[Названия и группы ресурсов]"});
            this.assnsSearchList.Location = new System.Drawing.Point(168, 42);
            this.assnsSearchList.Name = "assnsSearchList";
            this.assnsSearchList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.assnsSearchList.Size = new System.Drawing.Size(256, 82);
            this.assnsSearchList.TabIndex = 2;
            // 
            // assnsSearchGroupsRadio
            // 
            this.assnsSearchGroupsRadio.AutoSize = true;
            this.assnsSearchGroupsRadio.Location = new System.Drawing.Point(6, 65);
            this.assnsSearchGroupsRadio.Name = "assnsSearchGroupsRadio";
            this.assnsSearchGroupsRadio.Size = new System.Drawing.Size(115, 17);
            this.assnsSearchGroupsRadio.TabIndex = 3;
            this.assnsSearchGroupsRadio.Text = "Ресурсы из групп";
            this.assnsSearchGroupsRadio.UseVisualStyleBackColor = true;
            this.assnsSearchGroupsRadio.CheckedChanged += new System.EventHandler(this.assnsSearchGroupsRadio_CheckedChanged);
            // 
            // assnsSearchResourcesRadio
            // 
            this.assnsSearchResourcesRadio.AutoSize = true;
            this.assnsSearchResourcesRadio.Location = new System.Drawing.Point(6, 42);
            this.assnsSearchResourcesRadio.Name = "assnsSearchResourcesRadio";
            this.assnsSearchResourcesRadio.Size = new System.Drawing.Size(130, 17);
            this.assnsSearchResourcesRadio.TabIndex = 1;
            this.assnsSearchResourcesRadio.Text = "Выбранные ресурсы";
            this.assnsSearchResourcesRadio.UseVisualStyleBackColor = true;
            this.assnsSearchResourcesRadio.CheckedChanged += new System.EventHandler(this.assnsSearchResourcesRadio_CheckedChanged);
            // 
            // assnsSearchAllRadio
            // 
            this.assnsSearchAllRadio.AutoSize = true;
            this.assnsSearchAllRadio.Checked = true;
            this.assnsSearchAllRadio.Location = new System.Drawing.Point(6, 19);
            this.assnsSearchAllRadio.Name = "assnsSearchAllRadio";
            this.assnsSearchAllRadio.Size = new System.Drawing.Size(140, 17);
            this.assnsSearchAllRadio.TabIndex = 0;
            this.assnsSearchAllRadio.TabStop = true;
            this.assnsSearchAllRadio.Text = "Назначенные ресурсы";
            this.assnsSearchAllRadio.UseVisualStyleBackColor = true;
            this.assnsSearchAllRadio.CheckedChanged += new System.EventHandler(this.assnsSearchAllRadio_CheckedChanged);
            // 
            // tabOther
            // 
            this.tabOther.Controls.Add(this.importResFieldsCheck);
            this.tabOther.Controls.Add(this.label8);
            this.tabOther.Controls.Add(this.label7);
            this.tabOther.Controls.Add(this.label3);
            this.tabOther.Controls.Add(this.newResCapacityNumeric);
            this.tabOther.Controls.Add(this.newAssnCapacityNumeric);
            this.tabOther.Controls.Add(this.detalizationCapacityNumeric);
            this.tabOther.Controls.Add(this.newResCheck);
            this.tabOther.Controls.Add(this.newAssnCheck);
            this.tabOther.Controls.Add(this.detalizationCheck);
            this.tabOther.Location = new System.Drawing.Point(4, 22);
            this.tabOther.Name = "tabOther";
            this.tabOther.Padding = new System.Windows.Forms.Padding(8);
            this.tabOther.Size = new System.Drawing.Size(460, 416);
            this.tabOther.TabIndex = 4;
            this.tabOther.Text = "Дополнительно";
            this.tabOther.UseVisualStyleBackColor = true;
            // 
            // importResFieldsCheck
            // 
            this.importResFieldsCheck.AutoSize = true;
            this.importResFieldsCheck.Location = new System.Drawing.Point(11, 90);
            this.importResFieldsCheck.Name = "importResFieldsCheck";
            this.importResFieldsCheck.Size = new System.Drawing.Size(205, 17);
            this.importResFieldsCheck.TabIndex = 9;
            this.importResFieldsCheck.Text = "Разрешить импорт полей ресурсов";
            this.importResFieldsCheck.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(273, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "строк";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(273, 39);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "строк";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(273, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "строк";
            // 
            // newResCapacityNumeric
            // 
            this.newResCapacityNumeric.Location = new System.Drawing.Point(215, 63);
            this.newResCapacityNumeric.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.newResCapacityNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.newResCapacityNumeric.Name = "newResCapacityNumeric";
            this.newResCapacityNumeric.Size = new System.Drawing.Size(52, 20);
            this.newResCapacityNumeric.TabIndex = 7;
            this.newResCapacityNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // newAssnCapacityNumeric
            // 
            this.newAssnCapacityNumeric.Location = new System.Drawing.Point(215, 37);
            this.newAssnCapacityNumeric.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.newAssnCapacityNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.newAssnCapacityNumeric.Name = "newAssnCapacityNumeric";
            this.newAssnCapacityNumeric.Size = new System.Drawing.Size(52, 20);
            this.newAssnCapacityNumeric.TabIndex = 4;
            this.newAssnCapacityNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // detalizationCapacityNumeric
            // 
            this.detalizationCapacityNumeric.Location = new System.Drawing.Point(215, 11);
            this.detalizationCapacityNumeric.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.detalizationCapacityNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.detalizationCapacityNumeric.Name = "detalizationCapacityNumeric";
            this.detalizationCapacityNumeric.Size = new System.Drawing.Size(52, 20);
            this.detalizationCapacityNumeric.TabIndex = 1;
            this.detalizationCapacityNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // newResCheck
            // 
            this.newResCheck.AutoSize = true;
            this.newResCheck.Location = new System.Drawing.Point(11, 64);
            this.newResCheck.Name = "newResCheck";
            this.newResCheck.Size = new System.Drawing.Size(186, 17);
            this.newResCheck.TabIndex = 6;
            this.newResCheck.Text = "Разрешить создание ресурсов:";
            this.newResCheck.UseVisualStyleBackColor = true;
            this.newResCheck.CheckedChanged += new System.EventHandler(this.newResCheck_CheckedChanged);
            // 
            // newAssnCheck
            // 
            this.newAssnCheck.AutoSize = true;
            this.newAssnCheck.Location = new System.Drawing.Point(11, 38);
            this.newAssnCheck.Name = "newAssnCheck";
            this.newAssnCheck.Size = new System.Drawing.Size(197, 17);
            this.newAssnCheck.TabIndex = 3;
            this.newAssnCheck.Text = "Разрешить назначение ресурсов:";
            this.newAssnCheck.UseVisualStyleBackColor = true;
            this.newAssnCheck.CheckedChanged += new System.EventHandler(this.newAssnCheck_CheckedChanged);
            // 
            // detalizationCheck
            // 
            this.detalizationCheck.AutoSize = true;
            this.detalizationCheck.Location = new System.Drawing.Point(11, 12);
            this.detalizationCheck.Name = "detalizationCheck";
            this.detalizationCheck.Size = new System.Drawing.Size(187, 17);
            this.detalizationCheck.TabIndex = 0;
            this.detalizationCheck.Text = "Разрешить детализацию задач:";
            this.detalizationCheck.UseVisualStyleBackColor = true;
            this.detalizationCheck.CheckedChanged += new System.EventHandler(this.detalizationCheck_CheckedChanged);
            // 
            // nameText
            // 
            this.formErrors.SetIconPadding(this.nameText, 3);
            this.nameText.Location = new System.Drawing.Point(78, 6);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(325, 20);
            this.nameText.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Название:";
            // 
            // formErrors
            // 
            this.formErrors.ContainerControl = this;
            // 
            // FrmSchemaSettings
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(492, 515);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.nameText);
            this.Controls.Add(this.label1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", Properties.Settings.Default, "SchemaSettingsLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = Properties.Settings.Default.SchemaSettingsLocation;
            this.MaximizeBox = false;
            this.Name = "FrmSchemaSettings";
            this.Text = "Настройки схемы экспорта/импорта";
            this.Shown += new System.EventHandler(this.FrmSchemaSettings_Shown);
            this.mainTabControl.ResumeLayout(false);
            this.tabDescription.ResumeLayout(false);
            this.tabDescription.PerformLayout();
            this.tabColumns.ResumeLayout(false);
            this.tabColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).EndInit();
            this.tabTasks.ResumeLayout(false);
            this.taskDistributionGroup.ResumeLayout(false);
            this.taskDistributionGroup.PerformLayout();
            this.curatorFieldPanel.ResumeLayout(false);
            this.curatorFieldPanel.PerformLayout();
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            this.tabTSD.ResumeLayout(false);
            this.tabTSD.PerformLayout();
            this.tsdResourceDataGroup.ResumeLayout(false);
            this.tsdResourceDataGroup.PerformLayout();
            this.tsdDimensionGroup.ResumeLayout(false);
            this.tsdDimensionGroup.PerformLayout();
            this.tsdDurationGroup.ResumeLayout(false);
            this.tsdDurationGroup.PerformLayout();
            this.assnsSearchGroup.ResumeLayout(false);
            this.assnsSearchGroup.PerformLayout();
            this.tabOther.ResumeLayout(false);
            this.tabOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newResCapacityNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newAssnCapacityNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detalizationCapacityNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Closes the form with DialogResult.OK unless okButton_Click resets the result to None.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage tabDescription;
        private System.Windows.Forms.TabPage tabColumns;
        private System.Windows.Forms.TabPage tabTasks;
        private System.Windows.Forms.TabPage tabTSD;
        private System.Windows.Forms.TabPage tabOther;
        private System.Windows.Forms.TextBox descriptionText;
        private System.Windows.Forms.TextBox nameText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button deleteFieldButton;
        private System.Windows.Forms.Button fieldDownButton;
        private System.Windows.Forms.Button fieldUpButton;
        /// <summary>
        /// Each row is one exported field; the export order is the hidden number column, not
        /// insertion order.
        /// </summary>
        private System.Windows.Forms.DataGridView fieldsGridView;
        private System.Windows.Forms.Button addToFieldsButton;
        private System.Windows.Forms.ListBox availFieldsList;
        private System.Windows.Forms.CheckBox showCalcFieldsCheck;
        private System.Windows.Forms.ComboBox availFieldTypesCombo;
        private System.Windows.Forms.GroupBox taskDistributionGroup;
        /// <summary>
        /// Multi-select list whose designer placeholder item is replaced when a distribution radio
        /// handler or loadCurators refills it.
        /// </summary>
        private System.Windows.Forms.ListBox taskDistributionList;
        private System.Windows.Forms.RadioButton taskDistributionWorkerRadio;
        private System.Windows.Forms.RadioButton taskDistributionCuratorRadio;
        private System.Windows.Forms.CheckBox taskDistributionCheck;
        private System.Windows.Forms.GroupBox filterGroup;
        private System.Windows.Forms.Button filterMoreButton;
        private System.Windows.Forms.ComboBox filterCombo;
        private System.Windows.Forms.CheckBox filterCheck;
        private System.Windows.Forms.GroupBox tsdResourceDataGroup;
        private System.Windows.Forms.CheckBox tsdShowDeviationCheck;
        private System.Windows.Forms.ComboBox tsdRequestedDataTypeCombo;
        private System.Windows.Forms.CheckBox tsdRequestDataCheck;
        private System.Windows.Forms.ComboBox tsdReportedDataTypeCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox tsdDimensionGroup;
        private System.Windows.Forms.RadioButton tsdDimensionDayRadio;
        private System.Windows.Forms.RadioButton tsdDimensionWeekRadio;
        private System.Windows.Forms.RadioButton tsdDimensionMonthRadio;
        private System.Windows.Forms.GroupBox tsdDurationGroup;
        private System.Windows.Forms.DateTimePicker tsdDurationFinishPicker;
        private System.Windows.Forms.DateTimePicker tsdDurationStartPicker;
        private System.Windows.Forms.RadioButton tsdDurationCustomRadio;
        private System.Windows.Forms.RadioButton tsdDurationProjectRadio;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown detalizationCapacityNumeric;
        private System.Windows.Forms.CheckBox detalizationCheck;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox showTSDGanttCheck;
        private System.Windows.Forms.CheckBox showAssignmentFieldsCheck;
        /// <summary>
        /// Shows the blank-name error next to nameText.
        /// </summary>
        private System.Windows.Forms.ErrorProvider formErrors;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Hidden; holds the PjField id that okButton_Click casts back.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsAliasColumn;
        /// <summary>
        /// Shown with the header Load; a ticked cell means the field is not read-only.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn fieldsReadOnlyColumn;
        /// <summary>
        /// Combo cells holding summaryIgnore or summaryImport.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn fieldsSummaryColumn;
        /// <summary>
        /// Hidden order key whose cells hold boxed UInt16 values.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsNumberColumn;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown newAssnCapacityNumeric;
        private System.Windows.Forms.CheckBox newAssnCheck;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown newResCapacityNumeric;
        private System.Windows.Forms.CheckBox newResCheck;
        private System.Windows.Forms.GroupBox assnsSearchGroup;
        /// <summary>
        /// Multi-select list whose designer placeholder is replaced by the resource or group names
        /// when one of the two search radios changes state.
        /// </summary>
        private System.Windows.Forms.ListBox assnsSearchList;
        private System.Windows.Forms.RadioButton assnsSearchGroupsRadio;
        private System.Windows.Forms.RadioButton assnsSearchResourcesRadio;
        private System.Windows.Forms.RadioButton assnsSearchAllRadio;
        /// <summary>
        /// Enabled only while new assignments or new resources are allowed.
        /// </summary>
        private System.Windows.Forms.CheckBox importResFieldsCheck;
        private System.Windows.Forms.Panel curatorFieldPanel;
        /// <summary>
        /// Lists text fields that may hold curator addresses; its selection drives loadCurators.
        /// </summary>
        private System.Windows.Forms.ComboBox curatorFieldCombo;
        private System.Windows.Forms.TextBox reporterInstructionText;

        #endregion
    }
}
