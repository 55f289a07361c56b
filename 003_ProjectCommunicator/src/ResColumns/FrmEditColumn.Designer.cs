namespace ProjectCommunicator.ResColumns
{
    partial class FrmEditColumn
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Button cancelButton;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditColumn));
            this.okButton = new System.Windows.Forms.Button();
            this.fieldCombo = new System.Windows.Forms.ComboBox();
            this.byGroupRadio = new System.Windows.Forms.RadioButton();
            this.byCodeRadio = new System.Windows.Forms.RadioButton();
            this.identificationModeLabel = new System.Windows.Forms.Label();
            this.resourceCombo = new System.Windows.Forms.ComboBox();
            this.dataTypeCombo = new System.Windows.Forms.ComboBox();
            this.directionGroup = new System.Windows.Forms.GroupBox();
            this.assnToTaskRadio = new System.Windows.Forms.RadioButton();
            this.taskToAssnRadio = new System.Windows.Forms.RadioButton();
            this.identificationModeGroup = new System.Windows.Forms.GroupBox();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.formErrors = new System.Windows.Forms.ErrorProvider(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            cancelButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this.directionGroup.SuspendLayout();
            this.identificationModeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // fieldCombo
            // 
            this.fieldCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fieldCombo.FormattingEnabled = true;
            this.formErrors.SetIconPadding(this.fieldCombo, ((int)(resources.GetObject("fieldCombo.IconPadding"))));
            resources.ApplyResources(this.fieldCombo, "fieldCombo");
            this.fieldCombo.Name = "fieldCombo";
            this.fieldCombo.SelectedIndexChanged += new System.EventHandler(this.fieldCombo_SelectedIndexChanged);
            // 
            // byGroupRadio
            // 
            resources.ApplyResources(this.byGroupRadio, "byGroupRadio");
            this.byGroupRadio.Name = "byGroupRadio";
            this.byGroupRadio.TabStop = true;
            this.byGroupRadio.UseVisualStyleBackColor = true;
            this.byGroupRadio.CheckedChanged += new System.EventHandler(this.byGroupRadio_CheckedChanged);
            // 
            // byCodeRadio
            // 
            resources.ApplyResources(this.byCodeRadio, "byCodeRadio");
            this.byCodeRadio.Name = "byCodeRadio";
            this.byCodeRadio.TabStop = true;
            this.byCodeRadio.UseVisualStyleBackColor = true;
            this.byCodeRadio.CheckedChanged += new System.EventHandler(this.byCodeRadio_CheckedChanged);
            // 
            // identificationModeLabel
            // 
            resources.ApplyResources(this.identificationModeLabel, "identificationModeLabel");
            this.identificationModeLabel.Name = "identificationModeLabel";
            // 
            // resourceCombo
            // 
            this.resourceCombo.FormattingEnabled = true;
            this.formErrors.SetIconPadding(this.resourceCombo, ((int)(resources.GetObject("resourceCombo.IconPadding"))));
            resources.ApplyResources(this.resourceCombo, "resourceCombo");
            this.resourceCombo.Name = "resourceCombo";
            this.resourceCombo.TextChanged += new System.EventHandler(this.resourceCombo_TextChanged);
            // 
            // dataTypeCombo
            // 
            this.dataTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataTypeCombo.FormattingEnabled = true;
            this.formErrors.SetIconPadding(this.dataTypeCombo, ((int)(resources.GetObject("dataTypeCombo.IconPadding"))));
            resources.ApplyResources(this.dataTypeCombo, "dataTypeCombo");
            this.dataTypeCombo.Name = "dataTypeCombo";
            // 
            // directionGroup
            // 
            this.directionGroup.Controls.Add(this.assnToTaskRadio);
            this.directionGroup.Controls.Add(this.taskToAssnRadio);
            this.formErrors.SetIconPadding(this.directionGroup, ((int)(resources.GetObject("directionGroup.IconPadding"))));
            resources.ApplyResources(this.directionGroup, "directionGroup");
            this.directionGroup.Name = "directionGroup";
            this.directionGroup.TabStop = false;
            // 
            // assnToTaskRadio
            // 
            resources.ApplyResources(this.assnToTaskRadio, "assnToTaskRadio");
            this.assnToTaskRadio.Name = "assnToTaskRadio";
            this.assnToTaskRadio.TabStop = true;
            this.assnToTaskRadio.UseVisualStyleBackColor = true;
            // 
            // taskToAssnRadio
            // 
            resources.ApplyResources(this.taskToAssnRadio, "taskToAssnRadio");
            this.taskToAssnRadio.Name = "taskToAssnRadio";
            this.taskToAssnRadio.TabStop = true;
            this.taskToAssnRadio.UseVisualStyleBackColor = true;
            // 
            // identificationModeGroup
            // 
            this.identificationModeGroup.Controls.Add(this.byGroupRadio);
            this.identificationModeGroup.Controls.Add(this.byCodeRadio);
            this.identificationModeGroup.Controls.Add(this.resourceCombo);
            this.identificationModeGroup.Controls.Add(this.identificationModeLabel);
            this.formErrors.SetIconPadding(this.identificationModeGroup, ((int)(resources.GetObject("identificationModeGroup.IconPadding"))));
            resources.ApplyResources(this.identificationModeGroup, "identificationModeGroup");
            this.identificationModeGroup.Name = "identificationModeGroup";
            this.identificationModeGroup.TabStop = false;
            // 
            // titleTextBox
            // 
            this.formErrors.SetIconPadding(this.titleTextBox, ((int)(resources.GetObject("titleTextBox.IconPadding"))));
            resources.ApplyResources(this.titleTextBox, "titleTextBox");
            this.titleTextBox.Name = "titleTextBox";
            // 
            // formErrors
            // 
            this.formErrors.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.formErrors.ContainerControl = this;
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // FrmEditColumn
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = cancelButton;
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(label4);
            this.Controls.Add(this.identificationModeGroup);
            this.Controls.Add(this.directionGroup);
            this.Controls.Add(label3);
            this.Controls.Add(this.dataTypeCombo);
            this.Controls.Add(this.fieldCombo);
            this.Controls.Add(label1);
            this.Controls.Add(cancelButton);
            this.Controls.Add(this.okButton);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "EditColumnLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Location = global::ProjectCommunicator.Properties.Settings.Default.EditColumnLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditColumn";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmEditColumn_HelpButtonClicked);
            this.directionGroup.ResumeLayout(false);
            this.directionGroup.PerformLayout();
            this.identificationModeGroup.ResumeLayout(false);
            this.identificationModeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ComboBox fieldCombo;
        private System.Windows.Forms.RadioButton byGroupRadio;
        private System.Windows.Forms.RadioButton byCodeRadio;
        private System.Windows.Forms.Label identificationModeLabel;
        private System.Windows.Forms.ComboBox resourceCombo;
        private System.Windows.Forms.ComboBox dataTypeCombo;
        private System.Windows.Forms.RadioButton assnToTaskRadio;
        private System.Windows.Forms.RadioButton taskToAssnRadio;
        private System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.ErrorProvider formErrors;
        private System.Windows.Forms.GroupBox identificationModeGroup;
        private System.Windows.Forms.GroupBox directionGroup;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
