namespace ProjectCommunicator.Smeta
{
    public partial class FrmSmetaSettings
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox optimizeMeasureCheck;
        private System.Windows.Forms.ComboBox workVolumeCFCombo;
        private System.Windows.Forms.ComboBox workMeasureCFCombo;
        private System.Windows.Forms.CheckBox workVolResCheck;
        private System.Windows.Forms.TextBox workVolResGroupTextBox;
        private System.Windows.Forms.CheckBox workCodeFieldCheck;
        private System.Windows.Forms.ComboBox taskCodeCFCombo;
        private System.Windows.Forms.CheckBox workVolFieldsCheck;
        private System.Windows.Forms.Panel workCodeFieldPanel;
        private System.Windows.Forms.Panel workVolResPanel;
        private System.Windows.Forms.Panel workVolFieldsPanel;
        private System.Windows.Forms.ErrorProvider formErrors;
        private System.Windows.Forms.HelpProvider helpProvider1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.optimizeMeasureCheck = new System.Windows.Forms.CheckBox();
            this.workVolumeCFCombo = new System.Windows.Forms.ComboBox();
            this.workMeasureCFCombo = new System.Windows.Forms.ComboBox();
            this.workVolResCheck = new System.Windows.Forms.CheckBox();
            this.workVolResGroupTextBox = new System.Windows.Forms.TextBox();
            this.workCodeFieldCheck = new System.Windows.Forms.CheckBox();
            this.taskCodeCFCombo = new System.Windows.Forms.ComboBox();
            this.workVolFieldsCheck = new System.Windows.Forms.CheckBox();
            this.workCodeFieldPanel = new System.Windows.Forms.Panel();
            this.workVolResPanel = new System.Windows.Forms.Panel();
            this.workVolFieldsPanel = new System.Windows.Forms.Panel();
            this.formErrors = new System.Windows.Forms.ErrorProvider(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            this.workCodeFieldPanel.SuspendLayout();
            this.workVolResPanel.SuspendLayout();
            this.workVolFieldsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            okButton.Location = new System.Drawing.Point(142, 270);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Text = "Загрузить";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(223, 270);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Отменить";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(139, 13);
            label1.TabIndex = 10;
            label1.Text = "Поле для объема работы:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 33);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(163, 13);
            label2.TabIndex = 11;
            label2.Text = "Поле для единицы измерения:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 6);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(124, 13);
            label3.TabIndex = 12;
            label3.Text = "Поле для кода работы:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 6);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(170, 13);
            label4.TabIndex = 13;
            label4.Text = "Группа ресурсов \"Физ. объем\":";
            // 
            // optimizeMeasureCheck
            // 
            this.optimizeMeasureCheck.AutoSize = true;
            this.optimizeMeasureCheck.Location = new System.Drawing.Point(12, 77);
            this.optimizeMeasureCheck.Name = "optimizeMeasureCheck";
            this.optimizeMeasureCheck.Size = new System.Drawing.Size(282, 17);
            this.optimizeMeasureCheck.TabIndex = 2;
            this.optimizeMeasureCheck.Text = "Оптимизировать единицы измерения материалов";
            this.optimizeMeasureCheck.UseVisualStyleBackColor = true;
            // 
            // workVolumeCFCombo
            // 
            this.workVolumeCFCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.workVolumeCFCombo.FormattingEnabled = true;
            this.workVolumeCFCombo.Location = new System.Drawing.Point(179, 3);
            this.workVolumeCFCombo.Name = "workVolumeCFCombo";
            this.workVolumeCFCombo.Size = new System.Drawing.Size(103, 21);
            this.workVolumeCFCombo.TabIndex = 0;
            // 
            // workMeasureCFCombo
            // 
            this.workMeasureCFCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.workMeasureCFCombo.FormattingEnabled = true;
            this.workMeasureCFCombo.Location = new System.Drawing.Point(179, 30);
            this.workMeasureCFCombo.Name = "workMeasureCFCombo";
            this.workMeasureCFCombo.Size = new System.Drawing.Size(103, 21);
            this.workMeasureCFCombo.TabIndex = 1;
            // 
            // workVolResCheck
            // 
            this.workVolResCheck.AutoSize = true;
            this.formErrors.SetIconPadding(this.workVolResCheck, 3);
            this.workVolResCheck.Location = new System.Drawing.Point(12, 12);
            this.workVolResCheck.Name = "workVolResCheck";
            this.workVolResCheck.Size = new System.Drawing.Size(231, 17);
            this.workVolResCheck.TabIndex = 5;
            this.workVolResCheck.Text = "Назначать ресурс \"Физический объем\"";
            this.workVolResCheck.UseVisualStyleBackColor = true;
            this.workVolResCheck.CheckedChanged += new System.EventHandler(this.workVolResCheck_CheckedChanged);
            // 
            // workVolResGroupTextBox
            // 
            this.workVolResGroupTextBox.Location = new System.Drawing.Point(179, 3);
            this.workVolResGroupTextBox.Name = "workVolResGroupTextBox";
            this.workVolResGroupTextBox.Size = new System.Drawing.Size(103, 20);
            this.workVolResGroupTextBox.TabIndex = 0;
            // 
            // workCodeFieldCheck
            // 
            this.workCodeFieldCheck.AutoSize = true;
            this.workCodeFieldCheck.Location = new System.Drawing.Point(12, 202);
            this.workCodeFieldCheck.Name = "workCodeFieldCheck";
            this.workCodeFieldCheck.Size = new System.Drawing.Size(217, 17);
            this.workCodeFieldCheck.TabIndex = 7;
            this.workCodeFieldCheck.Text = "Вписывать код работы в поле задачи";
            this.workCodeFieldCheck.UseVisualStyleBackColor = true;
            this.workCodeFieldCheck.CheckedChanged += new System.EventHandler(this.workCodeFieldCheck_CheckedChanged);
            // 
            // taskCodeCFCombo
            // 
            this.taskCodeCFCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.taskCodeCFCombo.FormattingEnabled = true;
            this.taskCodeCFCombo.Location = new System.Drawing.Point(179, 3);
            this.taskCodeCFCombo.Name = "taskCodeCFCombo";
            this.taskCodeCFCombo.Size = new System.Drawing.Size(103, 21);
            this.taskCodeCFCombo.TabIndex = 0;
            // 
            // workVolFieldsCheck
            // 
            this.workVolFieldsCheck.AutoSize = true;
            this.workVolFieldsCheck.Location = new System.Drawing.Point(12, 108);
            this.workVolFieldsCheck.Name = "workVolFieldsCheck";
            this.workVolFieldsCheck.Size = new System.Drawing.Size(256, 17);
            this.workVolFieldsCheck.TabIndex = 3;
            this.workVolFieldsCheck.Text = "Вписывать физический объем в поля задачи";
            this.workVolFieldsCheck.UseVisualStyleBackColor = true;
            this.workVolFieldsCheck.CheckedChanged += new System.EventHandler(this.workVolFieldsCheck_CheckedChanged);
            // 
            // workCodeFieldPanel
            // 
            this.workCodeFieldPanel.Controls.Add(this.taskCodeCFCombo);
            this.workCodeFieldPanel.Controls.Add(label3);
            this.workCodeFieldPanel.Enabled = false;
            this.workCodeFieldPanel.Location = new System.Drawing.Point(12, 225);
            this.workCodeFieldPanel.Name = "workCodeFieldPanel";
            this.workCodeFieldPanel.Size = new System.Drawing.Size(286, 29);
            this.workCodeFieldPanel.TabIndex = 8;
            // 
            // workVolResPanel
            // 
            this.workVolResPanel.Controls.Add(label4);
            this.workVolResPanel.Controls.Add(this.workVolResGroupTextBox);
            this.workVolResPanel.Enabled = false;
            this.workVolResPanel.Location = new System.Drawing.Point(12, 35);
            this.workVolResPanel.Name = "workVolResPanel";
            this.workVolResPanel.Size = new System.Drawing.Size(286, 28);
            this.workVolResPanel.TabIndex = 6;
            // 
            // workVolFieldsPanel
            // 
            this.workVolFieldsPanel.Controls.Add(label2);
            this.workVolFieldsPanel.Controls.Add(this.workVolumeCFCombo);
            this.workVolFieldsPanel.Controls.Add(this.workMeasureCFCombo);
            this.workVolFieldsPanel.Controls.Add(label1);
            this.workVolFieldsPanel.Enabled = false;
            this.workVolFieldsPanel.Location = new System.Drawing.Point(12, 131);
            this.workVolFieldsPanel.Name = "workVolFieldsPanel";
            this.workVolFieldsPanel.Size = new System.Drawing.Size(286, 57);
            this.workVolFieldsPanel.TabIndex = 4;
            // 
            // formErrors
            // 
            this.formErrors.ContainerControl = this;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "PlanBridge.chm";
            // 
            // FrmSmetaSettings
            // 
            this.AcceptButton = okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = cancelButton;
            this.ClientSize = new System.Drawing.Size(310, 305);
            this.Controls.Add(this.workVolFieldsPanel);
            this.Controls.Add(this.workVolResPanel);
            this.Controls.Add(this.workCodeFieldPanel);
            this.Controls.Add(this.workVolFieldsCheck);
            this.Controls.Add(this.workCodeFieldCheck);
            this.Controls.Add(this.workVolResCheck);
            this.Controls.Add(this.optimizeMeasureCheck);
            this.Controls.Add(cancelButton);
            this.Controls.Add(okButton);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "SmetaSettingsLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, "PB_FrmSmetaSettings.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Location = global::ProjectCommunicator.Properties.Settings.Default.SmetaSettingsLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSmetaSettings";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "Параметры импорта сметы";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmSmetaSettings_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.FrmSmetaSettings_Shown);
            this.workCodeFieldPanel.ResumeLayout(false);
            this.workCodeFieldPanel.PerformLayout();
            this.workVolResPanel.ResumeLayout(false);
            this.workVolResPanel.PerformLayout();
            this.workVolFieldsPanel.ResumeLayout(false);
            this.workVolFieldsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
