/*
 * Dialog that edits the estimate import settings held by SmetaSettingsManager. The constructor
 * reloads the stored settings, fills the field combo boxes from the project's number and text
 * fields, and selects the stored ones. Each checkbox enables or disables its panel of dependent
 * controls. OK validates the resource group, writes the control values back into the same settings
 * object and saves it, while Cancel closes without saving.
 */
namespace ProjectCommunicator.Smeta
{
    using System.Collections.Generic;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Galnevik.MSProjectHelper;

    using ProjectCommunicator.Properties;
    using ProjectCommunicator.Settings;

    /// <summary>
    /// Настройки окна.
    /// </summary>
    public partial class FrmSmetaSettings : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrmSmetaSettings"/> class.
        /// Конструктор.
        /// </summary>
        public FrmSmetaSettings()
        {
            // InitializeComponent wires the CheckedChanged handlers and starts the panels
            // disabled, so the Checked assignments below also enable the panels whose boxes end up
            // checked.
            this.InitializeComponent();

            // Replaces the bare help file name set during initialization with a path under
            // PBApp.Folder; this must follow InitializeComponent, which creates the provider.
            this.helpProvider1.HelpNamespace = PBApp.Folder + @"PlanBridge.chm";

            // Settings are reloaded each time the dialog is built, so the controls show what was
            // last saved.
            SmetaSettingsManager.Load();
            SmetaSettings ss = SmetaSettingsManager.Settings;

            // проверка единиц измерения материалов
            this.optimizeMeasureCheck.Checked = ss.OptimizeMeasure;

            // назначать фактический объем
            this.workVolFieldsCheck.Checked = ss.FillWorkVolFields;
            // Numeric fields are the candidates for work volume; the stored id selects one, and if
            // no field carries that id the combo stays unselected.
            List<ClientField> cfListInt =
                TaskHelper.GetFieldList(FieldDataTypeEnum.Number, false);
            foreach (ClientField f in cfListInt)
            {
                this.workVolumeCFCombo.Items.Add(f);
                if ((int)f.FieldId == ss.WorkVolumeCF)
                    this.workVolumeCFCombo.SelectedItem = f;
            }

            // поиск полей, допускающих текстовое значение
            List<ClientField> cfListString =
                TaskHelper.GetFieldList(FieldDataTypeEnum.Text, false)
                    .Where(f => f.Enterprise || f.ConstantName.StartsWith("pjTaskText")).ToList();
            // Only text fields that are enterprise fields or whose constant name starts with
            // pjTaskText are offered for the measure unit.
            foreach (ClientField f in cfListString)
            {
                this.workMeasureCFCombo.Items.Add(f);
                if ((int)f.FieldId == ss.WorkMeasureCF)
                    this.workMeasureCFCombo.SelectedItem = f;
            }

            // назначать ресурс
            this.workVolResCheck.Checked = ss.AssignWorkVolResource;
            this.workVolResGroupTextBox.Text = ss.WorkVolResGroup;
            // A stored task code field of 0 means the option is off.
            this.workCodeFieldCheck.Checked = !(ss.TaskCodeCF == 0);
            // The same filtered text fields, as the same objects, are offered for the task code.
            foreach (ClientField f in cfListString)
            {
                this.taskCodeCFCombo.Items.Add(f);
                if ((int)f.FieldId == ss.TaskCodeCF)
                    this.taskCodeCFCombo.SelectedItem = f;
            }
        }

        /// <summary>
        /// The dialog closes with OK only when the checks pass; otherwise it stays open and shows
        /// the error.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Starts as OK and drops to None when a check fails.
            DialogResult result = DialogResult.OK;
            // проверка группы ресурса
            if (this.workVolResCheck.Checked && this.workVolResGroupTextBox.Text.Trim() == string.Empty)
            {
                this.formErrors.SetError(
                    this.workVolResCheck, "Введите название группы, или отключите назначение объема");
                // None keeps the dialog open after the handler returns, so the user can correct
                // the group.
                result = DialogResult.None;
            }
            else
            {
                // An empty message clears an error icon left by an earlier failed attempt.
                this.formErrors.SetError(this.workVolResCheck, string.Empty);
            }
            
            // записываем и закрываем
            if (result != DialogResult.None)
            {
                SmetaSettings ss = SmetaSettingsManager.Settings;

                // единицы измерения
                ss.OptimizeMeasure = this.optimizeMeasureCheck.Checked;
                // Volume fields count as filled only when the box is checked and at least one
                // combo has a choice, and an unselected combo is stored as 0; e.g. with only a
                // measure field chosen, FillWorkVolFields is true and WorkVolumeCF is 0.
                if (this.workVolFieldsCheck.Checked && (this.workVolumeCFCombo.SelectedItem != null || this.workMeasureCFCombo.SelectedItem != null))
                {
                    ss.FillWorkVolFields = true;
                    ss.WorkVolumeCF = (this.workVolumeCFCombo.SelectedItem != null) ? (int)((ClientField)this.workVolumeCFCombo.SelectedItem).FieldId : 0;
                    ss.WorkMeasureCF = (this.workMeasureCFCombo.SelectedItem != null) ? (int)((ClientField)this.workMeasureCFCombo.SelectedItem).FieldId : 0;
                }
                else
                    ss.FillWorkVolFields = false;

                // ресурс
                ss.AssignWorkVolResource = this.workVolResCheck.Checked;
                // The group text is stored as typed, untrimmed, even when resource assignment is
                // off.
                ss.WorkVolResGroup = this.workVolResGroupTextBox.Text;

                if (this.workCodeFieldCheck.Checked && this.taskCodeCFCombo.SelectedItem != null)
                {
                    ss.TaskCodeCF = (int)((ClientField)this.taskCodeCFCombo.SelectedItem).FieldId;
                }
                else
                {
                    // 0 is the value the constructor reads back as the option being off.
                    ss.TaskCodeCF = 0;
                }
                // Settings reach storage only on a successful OK.
                SmetaSettingsManager.Save();
            }
            // Setting a result other than None closes the modal dialog.
            this.DialogResult = result;
        }

        private void workVolFieldsCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.workVolFieldsPanel.Enabled = this.workVolFieldsCheck.Checked;
        }

        private void workVolResCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.workVolResPanel.Enabled = this.workVolResCheck.Checked;
        }

        private void workCodeFieldCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.workCodeFieldPanel.Enabled = this.workCodeFieldCheck.Checked;
        }

        private void FrmSmetaSettings_Shown(object sender, EventArgs e)
        {
            // Passes the form to PBApp.FixWindowLocation once it is displayed, after its Location
            // has been restored from the saved setting.
            PBApp.FixWindowLocation(this);
        }

        private void FrmSmetaSettings_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Opens the help topic set on the provider directly.
            this.OnHelpRequested(new HelpEventArgs(default(Point)));
            // Cancelling stops the form from entering context-help mode after the topic has been
            // shown.
            e.Cancel = true;
        }
    }
}
