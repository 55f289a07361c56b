using System.ComponentModel;
using System.Windows.Forms;

namespace ProjectCommunicator.ExcelExchange
{
    partial class FrmSchemaSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void applyControlResources(ComponentResourceManager resources, Control control, string name, bool setShowHelp = true)
        {
            resources.ApplyResources(control, name);
            this.helpProvider1.SetHelpKeyword(control, resources.GetString(name + ".HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(control, (HelpNavigator)resources.GetObject(name + ".HelpNavigator"));
            this.helpProvider1.SetHelpString(control, resources.GetString(name + ".HelpString"));
            // Mono's ErrorProvider puts its icon into the parent, which a TabControl refuses for its pages.
            if (!(control is TabPage))
            {
                this.formErrors.SetError(control, resources.GetString(name + ".Error"));
                this.formErrors.SetIconAlignment(control, (ErrorIconAlignment)resources.GetObject(name + ".IconAlignment"));
                this.formErrors.SetIconPadding(control, (int)resources.GetObject(name + ".IconPadding"));
            }
            control.Name = name;
            if (setShowHelp)
            {
                this.helpProvider1.SetShowHelp(control, (bool)resources.GetObject(name + ".ShowHelp"));
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label9;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSchemaSettings));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.tabDescription = new System.Windows.Forms.TabPage();
            this.reporterInstructionText = new System.Windows.Forms.TextBox();
            this.descriptionText = new System.Windows.Forms.TextBox();
            this.tabColumns = new System.Windows.Forms.TabPage();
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
            this.taskDistributionHideSummaryCheck = new System.Windows.Forms.CheckBox();
            this.curatorFieldPanel = new System.Windows.Forms.Panel();
            this.curatorFieldCombo = new System.Windows.Forms.ComboBox();
            this.taskDistributionList = new System.Windows.Forms.ListBox();
            this.taskDistributionWorkerRadio = new System.Windows.Forms.RadioButton();
            this.taskDistributionCuratorRadio = new System.Windows.Forms.RadioButton();
            this.filterGroup = new System.Windows.Forms.GroupBox();
            this.filterMoreButton = new System.Windows.Forms.Button();
            this.filterCombo = new System.Windows.Forms.ComboBox();
            this.filterCheck = new System.Windows.Forms.CheckBox();
            this.taskDistributionCheck = new System.Windows.Forms.CheckBox();
            this.tabTSD = new System.Windows.Forms.TabPage();
            this.showAssignmentFieldsCheck = new System.Windows.Forms.CheckBox();
            this.showTSDGanttCheck = new System.Windows.Forms.CheckBox();
            this.tsdResourceDataGroup = new System.Windows.Forms.GroupBox();
            this.tsdReportDataCheck = new System.Windows.Forms.CheckBox();
            this.tsdShowDeviationCheck = new System.Windows.Forms.CheckBox();
            this.tsdRequestedDataTypeCombo = new System.Windows.Forms.ComboBox();
            this.tsdRequestDataCheck = new System.Windows.Forms.CheckBox();
            this.tsdReportedDataTypeCombo = new System.Windows.Forms.ComboBox();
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
            this.detalizationSummaryCheck = new System.Windows.Forms.CheckBox();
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
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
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
            applyControlResources(resources, label9, "label9");
            // 
            // label2
            // 
            applyControlResources(resources, label2, "label2");
            // 
            // label10
            // 
            applyControlResources(resources, label10, "label10");
            // 
            // label5
            // 
            applyControlResources(resources, label5, "label5");
            // 
            // label11
            // 
            applyControlResources(resources, label11, "label11");
            // 
            // okButton
            // 
            applyControlResources(resources, this.okButton, "okButton");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            applyControlResources(resources, this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // mainTabControl
            // 
            applyControlResources(resources, this.mainTabControl, "mainTabControl");
            this.mainTabControl.Controls.Add(this.tabDescription);
            this.mainTabControl.Controls.Add(this.tabColumns);
            this.mainTabControl.Controls.Add(this.tabTasks);
            this.mainTabControl.Controls.Add(this.tabTSD);
            this.mainTabControl.Controls.Add(this.tabOther);
            this.mainTabControl.SelectedIndex = 0;
            // 
            // tabDescription
            // 
            applyControlResources(resources, this.tabDescription, "tabDescription");
            this.tabDescription.Controls.Add(this.reporterInstructionText);
            this.tabDescription.Controls.Add(label10);
            this.tabDescription.Controls.Add(this.descriptionText);
            this.tabDescription.Controls.Add(label2);
            this.tabDescription.UseVisualStyleBackColor = true;
            // 
            // reporterInstructionText
            // 
            this.reporterInstructionText.AcceptsReturn = true;
            applyControlResources(resources, this.reporterInstructionText, "reporterInstructionText");
            // 
            // descriptionText
            // 
            this.descriptionText.AcceptsReturn = true;
            applyControlResources(resources, this.descriptionText, "descriptionText");
            // 
            // tabColumns
            // 
            applyControlResources(resources, this.tabColumns, "tabColumns");
            this.tabColumns.Controls.Add(label11);
            this.tabColumns.Controls.Add(label5);
            this.tabColumns.Controls.Add(this.deleteFieldButton);
            this.tabColumns.Controls.Add(this.fieldDownButton);
            this.tabColumns.Controls.Add(this.fieldUpButton);
            this.tabColumns.Controls.Add(this.fieldsGridView);
            this.tabColumns.Controls.Add(this.addToFieldsButton);
            this.tabColumns.Controls.Add(this.availFieldsList);
            this.tabColumns.Controls.Add(this.showCalcFieldsCheck);
            this.tabColumns.Controls.Add(this.availFieldTypesCombo);
            this.tabColumns.UseVisualStyleBackColor = true;
            // 
            // deleteFieldButton
            // 
            applyControlResources(resources, this.deleteFieldButton, "deleteFieldButton");
            this.deleteFieldButton.UseVisualStyleBackColor = true;
            this.deleteFieldButton.Click += new System.EventHandler(this.deleteFieldButton_Click);
            // 
            // fieldDownButton
            // 
            applyControlResources(resources, this.fieldDownButton, "fieldDownButton");
            this.fieldDownButton.UseVisualStyleBackColor = true;
            this.fieldDownButton.Click += new System.EventHandler(this.fieldDownButton_Click);
            // 
            // fieldUpButton
            // 
            applyControlResources(resources, this.fieldUpButton, "fieldUpButton");
            this.fieldUpButton.UseVisualStyleBackColor = true;
            this.fieldUpButton.Click += new System.EventHandler(this.fieldUpButton_Click);
            // 
            // fieldsGridView
            // 
            applyControlResources(resources, this.fieldsGridView, "fieldsGridView");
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
            this.fieldsGridView.RowHeadersVisible = false;
            this.fieldsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fieldsGridView.SelectionChanged += new System.EventHandler(this.fieldsGridView_SelectionChanged);
            // 
            // fieldsTypeColumn
            // 
            resources.ApplyResources(this.fieldsTypeColumn, "fieldsTypeColumn");
            this.fieldsTypeColumn.Name = "fieldsTypeColumn";
            this.fieldsTypeColumn.ReadOnly = true;
            // 
            // fieldsNameColumn
            // 
            this.fieldsNameColumn.FillWeight = 28F;
            resources.ApplyResources(this.fieldsNameColumn, "fieldsNameColumn");
            this.fieldsNameColumn.Name = "fieldsNameColumn";
            this.fieldsNameColumn.ReadOnly = true;
            // 
            // fieldsAliasColumn
            // 
            this.fieldsAliasColumn.FillWeight = 28F;
            resources.ApplyResources(this.fieldsAliasColumn, "fieldsAliasColumn");
            this.fieldsAliasColumn.Name = "fieldsAliasColumn";
            this.fieldsAliasColumn.ReadOnly = true;
            // 
            // fieldsReadOnlyColumn
            // 
            this.fieldsReadOnlyColumn.FillWeight = 16F;
            resources.ApplyResources(this.fieldsReadOnlyColumn, "fieldsReadOnlyColumn");
            this.fieldsReadOnlyColumn.Name = "fieldsReadOnlyColumn";
            // 
            // fieldsSummaryColumn
            // 
            this.fieldsSummaryColumn.FillWeight = 28F;
            resources.ApplyResources(this.fieldsSummaryColumn, "fieldsSummaryColumn");
            this.fieldsSummaryColumn.Items.AddRange(new object[] {
            "ignore",
            "import"});
            this.fieldsSummaryColumn.Name = "fieldsSummaryColumn";
            // 
            // fieldsNumberColumn
            // 
            resources.ApplyResources(this.fieldsNumberColumn, "fieldsNumberColumn");
            this.fieldsNumberColumn.Name = "fieldsNumberColumn";
            // 
            // addToFieldsButton
            // 
            applyControlResources(resources, this.addToFieldsButton, "addToFieldsButton");
            this.addToFieldsButton.UseVisualStyleBackColor = true;
            this.addToFieldsButton.Click += new System.EventHandler(this.addToFieldsButton_Click);
            // 
            // availFieldsList
            // 
            applyControlResources(resources, this.availFieldsList, "availFieldsList");
            this.availFieldsList.FormattingEnabled = true;
            this.availFieldsList.SelectedIndexChanged += new System.EventHandler(this.availFieldsList_SelectedIndexChanged);
            this.availFieldsList.DoubleClick += new System.EventHandler(this.availFieldsList_DoubleClick);
            // 
            // showCalcFieldsCheck
            // 
            applyControlResources(resources, this.showCalcFieldsCheck, "showCalcFieldsCheck");
            this.showCalcFieldsCheck.UseVisualStyleBackColor = true;
            this.showCalcFieldsCheck.CheckedChanged += new System.EventHandler(this.showCalcFieldsCheck_CheckedChanged);
            // 
            // availFieldTypesCombo
            // 
            applyControlResources(resources, this.availFieldTypesCombo, "availFieldTypesCombo");
            this.availFieldTypesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.availFieldTypesCombo.FormattingEnabled = true;
            this.availFieldTypesCombo.SelectedIndexChanged += new System.EventHandler(this.availFieldTypesCombo_SelectedIndexChanged);
            // 
            // tabTasks
            // 
            applyControlResources(resources, this.tabTasks, "tabTasks");
            this.tabTasks.Controls.Add(this.taskDistributionGroup);
            this.tabTasks.Controls.Add(this.filterGroup);
            this.tabTasks.Controls.Add(this.taskDistributionCheck);
            this.tabTasks.UseVisualStyleBackColor = true;
            // 
            // taskDistributionGroup
            // 
            applyControlResources(resources, this.taskDistributionGroup, "taskDistributionGroup");
            this.taskDistributionGroup.Controls.Add(this.taskDistributionHideSummaryCheck);
            this.taskDistributionGroup.Controls.Add(this.curatorFieldPanel);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionList);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionWorkerRadio);
            this.taskDistributionGroup.Controls.Add(this.taskDistributionCuratorRadio);
            this.taskDistributionGroup.TabStop = false;
            // 
            // taskDistributionHideSummaryCheck
            // 
            applyControlResources(resources, this.taskDistributionHideSummaryCheck, "taskDistributionHideSummaryCheck");
            this.taskDistributionHideSummaryCheck.UseVisualStyleBackColor = true;
            // 
            // curatorFieldPanel
            // 
            applyControlResources(resources, this.curatorFieldPanel, "curatorFieldPanel");
            this.curatorFieldPanel.Controls.Add(this.curatorFieldCombo);
            this.curatorFieldPanel.Controls.Add(label9);
            // 
            // curatorFieldCombo
            // 
            applyControlResources(resources, this.curatorFieldCombo, "curatorFieldCombo");
            this.curatorFieldCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.curatorFieldCombo.FormattingEnabled = true;
            this.curatorFieldCombo.SelectedIndexChanged += new System.EventHandler(this.curatorFieldCombo_SelectedIndexChanged);
            // 
            // taskDistributionList
            // 
            applyControlResources(resources, this.taskDistributionList, "taskDistributionList");
            this.taskDistributionList.FormattingEnabled = true;
            this.taskDistributionList.Items.AddRange(new object[] {
            resources.GetString("taskDistributionList.Items")});
            this.taskDistributionList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.taskDistributionList.SelectedIndexChanged += new System.EventHandler(this.taskDistributionList_SelectedIndexChanged);
            // 
            // taskDistributionWorkerRadio
            // 
            applyControlResources(resources, this.taskDistributionWorkerRadio, "taskDistributionWorkerRadio");
            this.taskDistributionWorkerRadio.UseVisualStyleBackColor = true;
            this.taskDistributionWorkerRadio.CheckedChanged += new System.EventHandler(this.taskDistributionWorkerRadio_CheckedChanged);
            // 
            // taskDistributionCuratorRadio
            // 
            applyControlResources(resources, this.taskDistributionCuratorRadio, "taskDistributionCuratorRadio");
            this.taskDistributionCuratorRadio.UseVisualStyleBackColor = true;
            this.taskDistributionCuratorRadio.CheckedChanged += new System.EventHandler(this.taskDistributionCuratorRadio_CheckedChanged);
            // 
            // filterGroup
            // 
            applyControlResources(resources, this.filterGroup, "filterGroup");
            this.filterGroup.Controls.Add(this.filterMoreButton);
            this.filterGroup.Controls.Add(this.filterCombo);
            this.filterGroup.Controls.Add(this.filterCheck);
            this.filterGroup.TabStop = false;
            // 
            // filterMoreButton
            // 
            applyControlResources(resources, this.filterMoreButton, "filterMoreButton");
            this.filterMoreButton.UseVisualStyleBackColor = true;
            this.filterMoreButton.Click += new System.EventHandler(this.filterMoreButton_Click);
            // 
            // filterCombo
            // 
            applyControlResources(resources, this.filterCombo, "filterCombo");
            this.filterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterCombo.FormattingEnabled = true;
            // 
            // filterCheck
            // 
            applyControlResources(resources, this.filterCheck, "filterCheck");
            this.filterCheck.UseVisualStyleBackColor = true;
            this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
            // 
            // taskDistributionCheck
            // 
            applyControlResources(resources, this.taskDistributionCheck, "taskDistributionCheck");
            this.taskDistributionCheck.UseVisualStyleBackColor = true;
            this.taskDistributionCheck.CheckedChanged += new System.EventHandler(this.taskDistributionCheck_CheckedChanged);
            // 
            // tabTSD
            // 
            applyControlResources(resources, this.tabTSD, "tabTSD");
            this.tabTSD.Controls.Add(this.showAssignmentFieldsCheck);
            this.tabTSD.Controls.Add(this.showTSDGanttCheck);
            this.tabTSD.Controls.Add(this.tsdResourceDataGroup);
            this.tabTSD.Controls.Add(this.tsdDimensionGroup);
            this.tabTSD.Controls.Add(this.tsdDurationGroup);
            this.tabTSD.Controls.Add(this.assnsSearchGroup);
            this.tabTSD.UseVisualStyleBackColor = true;
            // 
            // showAssignmentFieldsCheck
            // 
            applyControlResources(resources, this.showAssignmentFieldsCheck, "showAssignmentFieldsCheck");
            this.showAssignmentFieldsCheck.UseVisualStyleBackColor = true;
            this.showAssignmentFieldsCheck.CheckedChanged += new System.EventHandler(this.showAssignmentFieldsCheck_CheckedChanged);
            // 
            // showTSDGanttCheck
            // 
            applyControlResources(resources, this.showTSDGanttCheck, "showTSDGanttCheck");
            this.showTSDGanttCheck.UseVisualStyleBackColor = true;
            this.showTSDGanttCheck.CheckedChanged += new System.EventHandler(this.showTSDGanttCheck_CheckedChanged);
            // 
            // tsdResourceDataGroup
            // 
            applyControlResources(resources, this.tsdResourceDataGroup, "tsdResourceDataGroup");
            this.tsdResourceDataGroup.Controls.Add(this.tsdReportDataCheck);
            this.tsdResourceDataGroup.Controls.Add(this.tsdShowDeviationCheck);
            this.tsdResourceDataGroup.Controls.Add(this.tsdRequestedDataTypeCombo);
            this.tsdResourceDataGroup.Controls.Add(this.tsdRequestDataCheck);
            this.tsdResourceDataGroup.Controls.Add(this.tsdReportedDataTypeCombo);
            this.tsdResourceDataGroup.TabStop = false;
            // 
            // tsdReportDataCheck
            // 
            applyControlResources(resources, this.tsdReportDataCheck, "tsdReportDataCheck", false);
            this.tsdReportDataCheck.UseVisualStyleBackColor = true;
            this.tsdReportDataCheck.CheckedChanged += new System.EventHandler(this.tsdReportDataCheck_CheckedChanged);
            // 
            // tsdShowDeviationCheck
            // 
            applyControlResources(resources, this.tsdShowDeviationCheck, "tsdShowDeviationCheck");
            this.tsdShowDeviationCheck.UseVisualStyleBackColor = true;
            // 
            // tsdRequestedDataTypeCombo
            // 
            applyControlResources(resources, this.tsdRequestedDataTypeCombo, "tsdRequestedDataTypeCombo");
            this.tsdRequestedDataTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsdRequestedDataTypeCombo.FormattingEnabled = true;
            // 
            // tsdRequestDataCheck
            // 
            applyControlResources(resources, this.tsdRequestDataCheck, "tsdRequestDataCheck");
            this.tsdRequestDataCheck.UseVisualStyleBackColor = true;
            this.tsdRequestDataCheck.CheckedChanged += new System.EventHandler(this.tsdRequestDataCheck_CheckedChanged);
            // 
            // tsdReportedDataTypeCombo
            // 
            applyControlResources(resources, this.tsdReportedDataTypeCombo, "tsdReportedDataTypeCombo");
            this.tsdReportedDataTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsdReportedDataTypeCombo.FormattingEnabled = true;
            // 
            // tsdDimensionGroup
            // 
            applyControlResources(resources, this.tsdDimensionGroup, "tsdDimensionGroup");
            this.tsdDimensionGroup.Controls.Add(this.tsdDimensionDayRadio);
            this.tsdDimensionGroup.Controls.Add(this.tsdDimensionWeekRadio);
            this.tsdDimensionGroup.Controls.Add(this.tsdDimensionMonthRadio);
            this.tsdDimensionGroup.TabStop = false;
            // 
            // tsdDimensionDayRadio
            // 
            applyControlResources(resources, this.tsdDimensionDayRadio, "tsdDimensionDayRadio");
            this.tsdDimensionDayRadio.TabStop = true;
            this.tsdDimensionDayRadio.UseVisualStyleBackColor = true;
            // 
            // tsdDimensionWeekRadio
            // 
            applyControlResources(resources, this.tsdDimensionWeekRadio, "tsdDimensionWeekRadio");
            this.tsdDimensionWeekRadio.Checked = true;
            this.tsdDimensionWeekRadio.TabStop = true;
            this.tsdDimensionWeekRadio.UseVisualStyleBackColor = true;
            // 
            // tsdDimensionMonthRadio
            // 
            applyControlResources(resources, this.tsdDimensionMonthRadio, "tsdDimensionMonthRadio");
            this.tsdDimensionMonthRadio.TabStop = true;
            this.tsdDimensionMonthRadio.UseVisualStyleBackColor = true;
            // 
            // tsdDurationGroup
            // 
            applyControlResources(resources, this.tsdDurationGroup, "tsdDurationGroup");
            this.tsdDurationGroup.Controls.Add(this.label6);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationFinishPicker);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationStartPicker);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationCustomRadio);
            this.tsdDurationGroup.Controls.Add(this.tsdDurationProjectRadio);
            this.tsdDurationGroup.TabStop = false;
            // 
            // label6
            // 
            applyControlResources(resources, this.label6, "label6");
            // 
            // tsdDurationFinishPicker
            // 
            applyControlResources(resources, this.tsdDurationFinishPicker, "tsdDurationFinishPicker");
            this.tsdDurationFinishPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.tsdDurationFinishPicker.ValueChanged += new System.EventHandler(this.tsdDurationFinishPicker_ValueChanged);
            // 
            // tsdDurationStartPicker
            // 
            applyControlResources(resources, this.tsdDurationStartPicker, "tsdDurationStartPicker");
            this.tsdDurationStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.tsdDurationStartPicker.ValueChanged += new System.EventHandler(this.tsdDurationStartPicker_ValueChanged);
            // 
            // tsdDurationCustomRadio
            // 
            applyControlResources(resources, this.tsdDurationCustomRadio, "tsdDurationCustomRadio");
            this.tsdDurationCustomRadio.TabStop = true;
            this.tsdDurationCustomRadio.UseVisualStyleBackColor = true;
            this.tsdDurationCustomRadio.CheckedChanged += new System.EventHandler(this.tsdDurationCustomRadio_CheckedChanged);
            // 
            // tsdDurationProjectRadio
            // 
            applyControlResources(resources, this.tsdDurationProjectRadio, "tsdDurationProjectRadio");
            this.tsdDurationProjectRadio.Checked = true;
            this.tsdDurationProjectRadio.TabStop = true;
            this.tsdDurationProjectRadio.UseVisualStyleBackColor = true;
            this.tsdDurationProjectRadio.CheckedChanged += new System.EventHandler(this.tsdDurationProjectRadio_CheckedChanged);
            // 
            // assnsSearchGroup
            // 
            applyControlResources(resources, this.assnsSearchGroup, "assnsSearchGroup");
            this.assnsSearchGroup.Controls.Add(this.assnsSearchList);
            this.assnsSearchGroup.Controls.Add(this.assnsSearchGroupsRadio);
            this.assnsSearchGroup.Controls.Add(this.assnsSearchResourcesRadio);
            this.assnsSearchGroup.Controls.Add(this.assnsSearchAllRadio);
            this.assnsSearchGroup.TabStop = false;
            // 
            // assnsSearchList
            // 
            applyControlResources(resources, this.assnsSearchList, "assnsSearchList");
            this.assnsSearchList.FormattingEnabled = true;
            this.assnsSearchList.Items.AddRange(new object[] {
            resources.GetString("assnsSearchList.Items")});
            this.assnsSearchList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // assnsSearchGroupsRadio
            // 
            applyControlResources(resources, this.assnsSearchGroupsRadio, "assnsSearchGroupsRadio");
            this.assnsSearchGroupsRadio.UseVisualStyleBackColor = true;
            this.assnsSearchGroupsRadio.CheckedChanged += new System.EventHandler(this.assnsSearchGroupsRadio_CheckedChanged);
            // 
            // assnsSearchResourcesRadio
            // 
            applyControlResources(resources, this.assnsSearchResourcesRadio, "assnsSearchResourcesRadio");
            this.assnsSearchResourcesRadio.UseVisualStyleBackColor = true;
            this.assnsSearchResourcesRadio.CheckedChanged += new System.EventHandler(this.assnsSearchResourcesRadio_CheckedChanged);
            // 
            // assnsSearchAllRadio
            // 
            applyControlResources(resources, this.assnsSearchAllRadio, "assnsSearchAllRadio");
            this.assnsSearchAllRadio.Checked = true;
            this.assnsSearchAllRadio.TabStop = true;
            this.assnsSearchAllRadio.UseVisualStyleBackColor = true;
            this.assnsSearchAllRadio.CheckedChanged += new System.EventHandler(this.assnsSearchAllRadio_CheckedChanged);
            // 
            // tabOther
            // 
            applyControlResources(resources, this.tabOther, "tabOther");
            this.tabOther.Controls.Add(this.detalizationSummaryCheck);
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
            this.tabOther.UseVisualStyleBackColor = true;
            // 
            // detalizationSummaryCheck
            // 
            applyControlResources(resources, this.detalizationSummaryCheck, "detalizationSummaryCheck");
            this.detalizationSummaryCheck.UseVisualStyleBackColor = true;
            // 
            // importResFieldsCheck
            // 
            applyControlResources(resources, this.importResFieldsCheck, "importResFieldsCheck");
            this.importResFieldsCheck.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            applyControlResources(resources, this.label8, "label8");
            // 
            // label7
            // 
            applyControlResources(resources, this.label7, "label7");
            // 
            // label3
            // 
            applyControlResources(resources, this.label3, "label3");
            // 
            // newResCapacityNumeric
            // 
            applyControlResources(resources, this.newResCapacityNumeric, "newResCapacityNumeric");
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
            this.newResCapacityNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // newAssnCapacityNumeric
            // 
            applyControlResources(resources, this.newAssnCapacityNumeric, "newAssnCapacityNumeric");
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
            this.newAssnCapacityNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // detalizationCapacityNumeric
            // 
            applyControlResources(resources, this.detalizationCapacityNumeric, "detalizationCapacityNumeric");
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
            this.detalizationCapacityNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // newResCheck
            // 
            applyControlResources(resources, this.newResCheck, "newResCheck");
            this.newResCheck.UseVisualStyleBackColor = true;
            this.newResCheck.CheckedChanged += new System.EventHandler(this.newResCheck_CheckedChanged);
            // 
            // newAssnCheck
            // 
            applyControlResources(resources, this.newAssnCheck, "newAssnCheck");
            this.newAssnCheck.UseVisualStyleBackColor = true;
            this.newAssnCheck.CheckedChanged += new System.EventHandler(this.newAssnCheck_CheckedChanged);
            // 
            // detalizationCheck
            // 
            applyControlResources(resources, this.detalizationCheck, "detalizationCheck");
            this.detalizationCheck.UseVisualStyleBackColor = true;
            this.detalizationCheck.CheckedChanged += new System.EventHandler(this.detalizationCheck_CheckedChanged);
            // 
            // nameText
            // 
            applyControlResources(resources, this.nameText, "nameText");
            // 
            // label1
            // 
            applyControlResources(resources, this.label1, "label1");
            // 
            // formErrors
            // 
            this.formErrors.ContainerControl = this;
            resources.ApplyResources(this.formErrors, "formErrors");
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // FrmSchemaSettings
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.nameText);
            this.Controls.Add(this.label1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "SchemaSettingsLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Location = global::ProjectCommunicator.Properties.Settings.Default.SchemaSettingsLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSchemaSettings";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmSchemaSettings_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.FrmSchemaSettings_Shown);
            this.mainTabControl.ResumeLayout(false);
            this.tabDescription.ResumeLayout(false);
            this.tabDescription.PerformLayout();
            this.tabColumns.ResumeLayout(false);
            this.tabColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).EndInit();
            this.tabTasks.ResumeLayout(false);
            this.tabTasks.PerformLayout();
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
        private System.Windows.Forms.DataGridView fieldsGridView;
        private System.Windows.Forms.Button addToFieldsButton;
        private System.Windows.Forms.ListBox availFieldsList;
        private System.Windows.Forms.CheckBox showCalcFieldsCheck;
        private System.Windows.Forms.ComboBox availFieldTypesCombo;
        private System.Windows.Forms.GroupBox taskDistributionGroup;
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
        private System.Windows.Forms.CheckBox showTSDGanttCheck;
        private System.Windows.Forms.CheckBox showAssignmentFieldsCheck;
        private System.Windows.Forms.ErrorProvider formErrors;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown newAssnCapacityNumeric;
        private System.Windows.Forms.CheckBox newAssnCheck;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown newResCapacityNumeric;
        private System.Windows.Forms.CheckBox newResCheck;
        private System.Windows.Forms.GroupBox assnsSearchGroup;
        private System.Windows.Forms.ListBox assnsSearchList;
        private System.Windows.Forms.RadioButton assnsSearchGroupsRadio;
        private System.Windows.Forms.RadioButton assnsSearchResourcesRadio;
        private System.Windows.Forms.RadioButton assnsSearchAllRadio;
        private System.Windows.Forms.CheckBox importResFieldsCheck;
        private System.Windows.Forms.Panel curatorFieldPanel;
        private System.Windows.Forms.ComboBox curatorFieldCombo;
        private System.Windows.Forms.TextBox reporterInstructionText;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsAliasColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn fieldsReadOnlyColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn fieldsSummaryColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldsNumberColumn;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.CheckBox taskDistributionHideSummaryCheck;
        private System.Windows.Forms.CheckBox detalizationSummaryCheck;
        private System.Windows.Forms.CheckBox tsdReportDataCheck;
    }
}
