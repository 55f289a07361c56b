/*
 * Dialog that edits the shared application settings and the registration key. The constructor
 * copies MainSettings and RegistrationManager state into the designer's controls and then runs
 * validateForm once. validateForm is the single check: it marks empty required fields through the
 * error provider and turns the OK button on or off. It runs again from each required field's
 * Validating handler. okButton_Click validates once more, tries registration if a key was typed,
 * copies every control back into the settings object and saves it. Each of the three enable
 * checkboxes switches its panel on or off, both at load and when it changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ProjectCommunicator.Licensing;

namespace ProjectCommunicator.Settings {
    public partial class FrmMainSettings : Form {
        /// <summary>
        /// Loaded from MainSettingsManager.Settings. okButton_Click writes the edited values into
        /// it, then calls MainSettingsManager.SaveSettings.
        /// </summary>
        MainSettings settings;

        public FrmMainSettings() {
            InitializeComponent();
            this.helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";
            // Only the tab page is removed; its controls still exist. okButton_Click still copies
            // their loaded values back.
            if (PBApp.MSPApp.Version == "14.0") {
                mainTabControl.TabPages.Remove(this.tabProjectOnline);
            }
            settings = MainSettingsManager.Settings;
            this.Text += " " + PBApp.Version;
            // Shown as uppercase hex, two characters per byte. For example, bytes {0x0A, 0xFF}
            // become "0AFF".
            this.instIdText.Text = bytesToString(RegistrationManager.Instance.InstallationId);
            if (RegistrationManager.Instance.RegistrationKey != null) {
                this.regKeyText.Text = bytesToString(RegistrationManager.Instance.RegistrationKey);
                // Once the app is registered the key box is locked, so the stored key is only
                // displayed.
                if (RegistrationManager.Instance.AppRegistered) {
                    this.regKeyText.ReadOnly = true;
                }
            }
            if (RegistrationManager.Instance.AppRegistered) {
                this.regStatusLabel.Text = TxtSettings.Registered;
                this.regManual1Label.Visible = false;
                this.regManual2Label.Visible = false;
            } else {
                this.regStatusLabel.Text = TxtSettings.NotRegistered;
            }
            // Appended on a new line after the registered or not-registered text.
            if (RegistrationManager.Instance.RemoteDesktop) {
                this.regStatusLabel.Text += "\n" + TxtSettings.RemoteDesktop;
            }
            //sending
            this.enableSendingCheck.Checked = settings.EmailClient.SendingEnabled;
            this.sendingPanel.Enabled = this.enableSendingCheck.Checked;
            SendingSettings ss = settings.EmailClient.Sending;
            this.smtpServerText.Text = ss.Server;
            this.smtpLoginText.Text = ss.Login;
            this.smtpPasswordText.Text = ss.Password;
            // A stored port of 0 counts as unset and falls back to 25, the designer default.
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 1..32767.
            this.smtpPortNumeric.Value = (ss.Port == 0 ? 25 : ss.Port);
            this.smtpSslEnabledCheck.Checked = ss.SslEnabled;
            this.smtpFromAddressText.Text = ss.FromAddress;
            //receiving
            this.enableReceivingCheck.Checked = settings.EmailClient.ReceivingEnabled;
            this.receivingPanel.Enabled = this.enableReceivingCheck.Checked;
            ReceivingSettings rs = settings.EmailClient.Receiving;
            this.pop3ServerText.Text = rs.Server;
            this.pop3LoginText.Text = rs.Login;
            this.pop3PasswordText.Text = rs.Password;
            // Same rule for receiving: 0 becomes 110, and the value must fit 1..32767.
            this.pop3PortNumeric.Value = (rs.Port == 0 ? 110 : rs.Port);
            this.pop3SslEnabledCheck.Checked = rs.SslEnabled;
            //common
            this.workVolResGroupText.Text = settings.WorkVolumeResGroup;
            // The control accepts only values from 0 to 1000, so a stored value outside that range
            // throws here.
            this.docReturnLimit.Value = settings.DocReturnLimit;
            //project online
            this.enableProjectOnlineCheck.Checked = settings.ProjectOnline.Enabled;
            this.projectOnlinePanel.Enabled = this.enableProjectOnlineCheck.Checked;
            this.o365UsernameText.Text = settings.ProjectOnline.Username;
            this.o365PasswordText.Text = settings.ProjectOnline.Password;

            // Sets the error icons and the OK button state for the loaded values before the form
            // is first shown.
            validateForm();
        }

        /// <summary>
        /// Builds the hex text byte by byte. An empty array gives an empty string, and a null array
        /// throws in the foreach.
        /// </summary>
        private static string bytesToString(byte[] bytes) {
            string str = String.Empty;
            foreach (byte b in bytes) {
                str += String.Format("{0:X2}", b);
            }
            return str;
        }

        /// <summary>
        /// Reverses bytesToString, two hex digits per byte. For example, "0AFF" gives {0x0A, 0xFF}.
        /// A pair that is not hex throws, and the empty catch stops the loop, so "0AZZ" gives
        /// {0x0A, 0x00}. With odd length, such as "0AF", the array has one byte and reading the
        /// missing last character throws, leaving {0x0A}.
        /// </summary>
        private static byte[] stringToBytes(string str) {
            byte[] res = new byte[str.Length / 2];
            try {
                for (int i = 0; i < str.Length; i += 2) {
                    string sub;
                    sub = str[i].ToString() + str[i + 1].ToString();
                    res[i / 2] = Convert.ToByte(sub, 16);
                }
            } catch { }
            return res;
        }

        /// <summary>
        /// Every check runs, with no early return, so all empty fields get their icon at once. A
        /// field that is filled again has its error cleared by passing null. Whitespace counts as
        /// filled. The SMTP and POP3 fields are checked whatever the enable checkboxes say.
        /// </summary>
        private bool validateForm() {
            bool valid = true;
            if (this.smtpServerText.Text == String.Empty) {
                formErrors.SetError(this.smtpServerText, TxtSettings.Error_ServerName);
                valid = false;
            } else {
                formErrors.SetError(this.smtpServerText, null);
            }
            if (this.smtpLoginText.Text == String.Empty) {
                formErrors.SetError(this.smtpLoginText, TxtSettings.Error_Login);
                valid = false;
            } else {
                formErrors.SetError(this.smtpLoginText, null);
            }
            if (this.smtpFromAddressText.Text == String.Empty) {
                formErrors.SetError(this.smtpFromAddressText, TxtSettings.Error_FromAddress);
                valid = false;
            } else {
                formErrors.SetError(this.smtpFromAddressText, null);
            }
            if (this.pop3ServerText.Text == String.Empty) {
                formErrors.SetError(this.pop3ServerText, TxtSettings.Error_ServerName);
                valid = false;
            } else {
                formErrors.SetError(this.pop3ServerText, null);
            }
            if (this.pop3LoginText.Text == String.Empty) {
                formErrors.SetError(this.pop3LoginText, TxtSettings.Error_Login);
                valid = false;
            } else {
                formErrors.SetError(this.pop3LoginText, null);
            }
            if (this.workVolResGroupText.Text == String.Empty) {
                formErrors.SetError(this.workVolResGroupText, TxtSettings.Error_VolResGroup);
                valid = false;
            } else {
                formErrors.SetError(this.workVolResGroupText, null);
            }
            okButton.Enabled = valid;
            return valid;
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog would close on click. Setting None keeps
        /// it open while the form is invalid.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            if (!validateForm()) {
                this.DialogResult = DialogResult.None;
                return;
            }
            // Registration is tried only when not yet registered and the key box is not blank. The
            // outcome is reported in a message box, and the settings are copied and saved either
            // way.
            if (!RegistrationManager.Instance.AppRegistered && this.regKeyText.Text.Trim() != String.Empty) {
                RegistrationManager.Instance.CheckRegistration(stringToBytes(this.regKeyText.Text));
                if(RegistrationManager.Instance.AppRegistered)
                    MessageBox.Show(TxtSettings.RegistrationSuccessMessage, TxtSettings.RegistrationSuccessTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(TxtSettings.RegistrationFailureMessage, TxtSettings.RegistrationFailureTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            settings.EmailClient.SendingEnabled = this.enableSendingCheck.Checked;
            SendingSettings ss = settings.EmailClient.Sending;
            ss.Server = smtpServerText.Text;
            ss.Login = smtpLoginText.Text;
            ss.Password = smtpPasswordText.Text;
            ss.Port = (int)smtpPortNumeric.Value;
            ss.SslEnabled = smtpSslEnabledCheck.Checked;
            ss.FromAddress = smtpFromAddressText.Text;
            settings.EmailClient.ReceivingEnabled = this.enableReceivingCheck.Checked;
            ReceivingSettings rs = settings.EmailClient.Receiving;
            rs.Server = pop3ServerText.Text;
            rs.Login = pop3LoginText.Text;
            rs.Password = pop3PasswordText.Text;
            rs.Port = (int)pop3PortNumeric.Value;
            rs.SslEnabled = pop3SslEnabledCheck.Checked;
            settings.WorkVolumeResGroup = workVolResGroupText.Text;
            settings.DocReturnLimit = (int)docReturnLimit.Value;
            // Runs after both sending and receiving values are stored, so these calls see the
            // edited values.
            settings.EmailClient.ValidateSending();
            settings.EmailClient.ValidateReceiving();
            settings.ProjectOnline.Enabled = enableProjectOnlineCheck.Checked;
            settings.ProjectOnline.Username = o365UsernameText.Text;
            settings.ProjectOnline.Password = o365PasswordText.Text;

            // Called last, after every field has been written into settings.
            MainSettingsManager.SaveSettings();
        }

        /// <summary>
        /// Selects the whole read-only installation id so it can be copied in one action. The Click
        /// handler below does the same for mouse clicks.
        /// </summary>
        private void instIdText_Enter(object sender, EventArgs e) {
            this.instIdText.SelectAll();
        }

        private void instIdText_Click(object sender, EventArgs e) {
            this.instIdText.SelectAll();
        }

        /// <summary>
        /// None of the Validating handlers set e.Cancel, so focus always moves on. They only
        /// refresh the error icons and the OK button.
        /// </summary>
        private void smtpServerText_Validating(object sender, CancelEventArgs e) {
            validateForm();
        }

        private void smtpLoginText_Validating(object sender, CancelEventArgs e) {
            validateForm();
        }

        private void smtpFromAddressText_Validating(object sender, CancelEventArgs e) {
            validateForm();
        }

        private void pop3ServerText_Validating(object sender, CancelEventArgs e) {
            validateForm();
        }

        private void pop3LoginText_Validating(object sender, CancelEventArgs e) {
            validateForm();
        }

        private void workVolResGroupText_Validating(object sender, CancelEventArgs e) {
            validateForm();
        }

        /// <summary>
        /// The form's Location is bound to the MainSettingsLocation setting in the designer. This
        /// call runs once the form is on screen.
        /// </summary>
        private void FrmMainSettings_Shown(object sender, EventArgs e) {
            PBApp.FixWindowLocation(this);
        }

        /// <summary>
        /// Raises HelpRequested, which helpProvider1 answers with the help file set in the
        /// constructor. Setting e.Cancel stops the default context-help cursor mode.
        /// </summary>
        private void FrmMainSettings_HelpButtonClicked(object sender, CancelEventArgs e) {
            this.OnHelpRequested(new HelpEventArgs(new Point()));
            e.Cancel = true;
        }

        /// <summary>
        /// The panel's child controls follow its Enabled state, so one assignment toggles all
        /// sending fields.
        /// </summary>
        private void enableSendingCheck_CheckedChanged(object sender, EventArgs e) {
            this.sendingPanel.Enabled = this.enableSendingCheck.Checked;
        }

        private void enableReceivingCheck_CheckedChanged(object sender, EventArgs e) {
            this.receivingPanel.Enabled = this.enableReceivingCheck.Checked;
        }

        private void enableProjectOnlineCheck_CheckedChanged(object sender, EventArgs e) {
            this.projectOnlinePanel.Enabled = this.enableProjectOnlineCheck.Checked;
        }
    }
}
