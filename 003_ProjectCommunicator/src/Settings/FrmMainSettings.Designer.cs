namespace ProjectCommunicator.Settings {
    partial class FrmMainSettings {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMainSettings));
            this.regManual1Label = new System.Windows.Forms.Label();
            this.regManual2Label = new System.Windows.Forms.Label();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.tabRegistration = new System.Windows.Forms.TabPage();
            this.regStatusLabel = new System.Windows.Forms.Label();
            this.regKeyText = new System.Windows.Forms.TextBox();
            this.instIdText = new System.Windows.Forms.TextBox();
            this.tabCommon = new System.Windows.Forms.TabPage();
            this.docReturnLimit = new System.Windows.Forms.NumericUpDown();
            this.workVolResGroupText = new System.Windows.Forms.TextBox();
            this.tabSending = new System.Windows.Forms.TabPage();
            this.enableSendingCheck = new System.Windows.Forms.CheckBox();
            this.sendingPanel = new System.Windows.Forms.Panel();
            this.smtpProtocolText = new System.Windows.Forms.TextBox();
            this.smtpFromAddressText = new System.Windows.Forms.TextBox();
            this.smtpPortNumeric = new System.Windows.Forms.NumericUpDown();
            this.smtpSslEnabledCheck = new System.Windows.Forms.CheckBox();
            this.smtpPasswordText = new System.Windows.Forms.TextBox();
            this.smtpServerText = new System.Windows.Forms.TextBox();
            this.smtpLoginText = new System.Windows.Forms.TextBox();
            this.tabReceiving = new System.Windows.Forms.TabPage();
            this.enableReceivingCheck = new System.Windows.Forms.CheckBox();
            this.receivingPanel = new System.Windows.Forms.Panel();
            this.pop3ProtocolText = new System.Windows.Forms.TextBox();
            this.pop3PortNumeric = new System.Windows.Forms.NumericUpDown();
            this.pop3PasswordText = new System.Windows.Forms.TextBox();
            this.pop3LoginText = new System.Windows.Forms.TextBox();
            this.pop3SslEnabledCheck = new System.Windows.Forms.CheckBox();
            this.pop3ServerText = new System.Windows.Forms.TextBox();
            this.tabProjectOnline = new System.Windows.Forms.TabPage();
            this.projectOnlinePanel = new System.Windows.Forms.Panel();
            this.o365PasswordText = new System.Windows.Forms.TextBox();
            this.o365UsernameText = new System.Windows.Forms.TextBox();
            this.enableProjectOnlineCheck = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.formErrors = new System.Windows.Forms.ErrorProvider(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label14 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
            this.mainTabControl.SuspendLayout();
            this.tabRegistration.SuspendLayout();
            this.tabCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.docReturnLimit)).BeginInit();
            this.tabSending.SuspendLayout();
            this.sendingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smtpPortNumeric)).BeginInit();
            this.tabReceiving.SuspendLayout();
            this.receivingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pop3PortNumeric)).BeginInit();
            this.tabProjectOnline.SuspendLayout();
            this.projectOnlinePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            this.helpProvider1.SetShowHelp(label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            this.helpProvider1.SetShowHelp(label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            this.helpProvider1.SetShowHelp(label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            this.helpProvider1.SetShowHelp(label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            this.helpProvider1.SetShowHelp(label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            this.helpProvider1.SetShowHelp(label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            this.helpProvider1.SetShowHelp(label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            this.helpProvider1.SetShowHelp(label10, ((bool)(resources.GetObject("label10.ShowHelp"))));
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            this.helpProvider1.SetShowHelp(label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            this.helpProvider1.SetShowHelp(label12, ((bool)(resources.GetObject("label12.ShowHelp"))));
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            this.helpProvider1.SetShowHelp(label13, ((bool)(resources.GetObject("label13.ShowHelp"))));
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            this.helpProvider1.SetShowHelp(label14, ((bool)(resources.GetObject("label14.ShowHelp"))));
            // 
            // label15
            // 
            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";
            this.helpProvider1.SetShowHelp(label15, ((bool)(resources.GetObject("label15.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            this.helpProvider1.SetShowHelp(label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            this.helpProvider1.SetShowHelp(label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label16
            // 
            resources.ApplyResources(label16, "label16");
            label16.Name = "label16";
            this.helpProvider1.SetShowHelp(label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // label17
            // 
            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";
            this.helpProvider1.SetShowHelp(label17, ((bool)(resources.GetObject("label17.ShowHelp"))));
            // 
            // regManual1Label
            // 
            resources.ApplyResources(this.regManual1Label, "regManual1Label");
            this.regManual1Label.Name = "regManual1Label";
            this.helpProvider1.SetShowHelp(this.regManual1Label, ((bool)(resources.GetObject("regManual1Label.ShowHelp"))));
            // 
            // regManual2Label
            // 
            resources.ApplyResources(this.regManual2Label, "regManual2Label");
            this.regManual2Label.Name = "regManual2Label";
            this.helpProvider1.SetShowHelp(this.regManual2Label, ((bool)(resources.GetObject("regManual2Label.ShowHelp"))));
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.tabRegistration);
            this.mainTabControl.Controls.Add(this.tabCommon);
            this.mainTabControl.Controls.Add(this.tabSending);
            this.mainTabControl.Controls.Add(this.tabReceiving);
            this.mainTabControl.Controls.Add(this.tabProjectOnline);
            resources.ApplyResources(this.mainTabControl, "mainTabControl");
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.mainTabControl, ((bool)(resources.GetObject("mainTabControl.ShowHelp"))));
            // 
            // tabRegistration
            // 
            this.tabRegistration.Controls.Add(this.regStatusLabel);
            this.tabRegistration.Controls.Add(this.regManual2Label);
            this.tabRegistration.Controls.Add(this.regKeyText);
            this.tabRegistration.Controls.Add(this.instIdText);
            this.tabRegistration.Controls.Add(label3);
            this.tabRegistration.Controls.Add(label2);
            this.tabRegistration.Controls.Add(this.regManual1Label);
            resources.ApplyResources(this.tabRegistration, "tabRegistration");
            this.tabRegistration.Name = "tabRegistration";
            this.helpProvider1.SetShowHelp(this.tabRegistration, ((bool)(resources.GetObject("tabRegistration.ShowHelp"))));
            this.tabRegistration.UseVisualStyleBackColor = true;
            // 
            // regStatusLabel
            // 
            resources.ApplyResources(this.regStatusLabel, "regStatusLabel");
            this.regStatusLabel.Name = "regStatusLabel";
            this.helpProvider1.SetShowHelp(this.regStatusLabel, ((bool)(resources.GetObject("regStatusLabel.ShowHelp"))));
            // 
            // regKeyText
            // 
            resources.ApplyResources(this.regKeyText, "regKeyText");
            this.regKeyText.Name = "regKeyText";
            this.helpProvider1.SetShowHelp(this.regKeyText, ((bool)(resources.GetObject("regKeyText.ShowHelp"))));
            // 
            // instIdText
            // 
            resources.ApplyResources(this.instIdText, "instIdText");
            this.instIdText.Name = "instIdText";
            this.instIdText.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.instIdText, ((bool)(resources.GetObject("instIdText.ShowHelp"))));
            this.instIdText.Click += new System.EventHandler(this.instIdText_Click);
            this.instIdText.Enter += new System.EventHandler(this.instIdText_Enter);
            // 
            // tabCommon
            // 
            this.tabCommon.Controls.Add(this.docReturnLimit);
            this.tabCommon.Controls.Add(this.workVolResGroupText);
            this.tabCommon.Controls.Add(label4);
            this.tabCommon.Controls.Add(label1);
            resources.ApplyResources(this.tabCommon, "tabCommon");
            this.tabCommon.Name = "tabCommon";
            this.helpProvider1.SetShowHelp(this.tabCommon, ((bool)(resources.GetObject("tabCommon.ShowHelp"))));
            this.tabCommon.UseVisualStyleBackColor = true;
            // 
            // docReturnLimit
            // 
            resources.ApplyResources(this.docReturnLimit, "docReturnLimit");
            this.docReturnLimit.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.docReturnLimit.Name = "docReturnLimit";
            this.helpProvider1.SetShowHelp(this.docReturnLimit, ((bool)(resources.GetObject("docReturnLimit.ShowHelp"))));
            // 
            // workVolResGroupText
            // 
            this.formErrors.SetIconPadding(this.workVolResGroupText, ((int)(resources.GetObject("workVolResGroupText.IconPadding"))));
            resources.ApplyResources(this.workVolResGroupText, "workVolResGroupText");
            this.workVolResGroupText.Name = "workVolResGroupText";
            this.helpProvider1.SetShowHelp(this.workVolResGroupText, ((bool)(resources.GetObject("workVolResGroupText.ShowHelp"))));
            this.workVolResGroupText.Validating += new System.ComponentModel.CancelEventHandler(this.workVolResGroupText_Validating);
            // 
            // tabSending
            // 
            this.tabSending.Controls.Add(this.enableSendingCheck);
            this.tabSending.Controls.Add(this.sendingPanel);
            resources.ApplyResources(this.tabSending, "tabSending");
            this.tabSending.Name = "tabSending";
            this.helpProvider1.SetShowHelp(this.tabSending, ((bool)(resources.GetObject("tabSending.ShowHelp"))));
            this.tabSending.UseVisualStyleBackColor = true;
            // 
            // enableSendingCheck
            // 
            resources.ApplyResources(this.enableSendingCheck, "enableSendingCheck");
            this.enableSendingCheck.Name = "enableSendingCheck";
            this.helpProvider1.SetShowHelp(this.enableSendingCheck, ((bool)(resources.GetObject("enableSendingCheck.ShowHelp"))));
            this.enableSendingCheck.UseVisualStyleBackColor = true;
            this.enableSendingCheck.CheckedChanged += new System.EventHandler(this.enableSendingCheck_CheckedChanged);
            // 
            // sendingPanel
            // 
            this.sendingPanel.Controls.Add(label14);
            this.sendingPanel.Controls.Add(this.smtpProtocolText);
            this.sendingPanel.Controls.Add(label12);
            this.sendingPanel.Controls.Add(label11);
            this.sendingPanel.Controls.Add(this.smtpFromAddressText);
            this.sendingPanel.Controls.Add(label10);
            this.sendingPanel.Controls.Add(label13);
            this.sendingPanel.Controls.Add(label9);
            this.sendingPanel.Controls.Add(this.smtpPortNumeric);
            this.sendingPanel.Controls.Add(this.smtpSslEnabledCheck);
            this.sendingPanel.Controls.Add(this.smtpPasswordText);
            this.sendingPanel.Controls.Add(this.smtpServerText);
            this.sendingPanel.Controls.Add(this.smtpLoginText);
            resources.ApplyResources(this.sendingPanel, "sendingPanel");
            this.sendingPanel.Name = "sendingPanel";
            this.helpProvider1.SetShowHelp(this.sendingPanel, ((bool)(resources.GetObject("sendingPanel.ShowHelp"))));
            // 
            // smtpProtocolText
            // 
            resources.ApplyResources(this.smtpProtocolText, "smtpProtocolText");
            this.smtpProtocolText.Name = "smtpProtocolText";
            this.smtpProtocolText.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.smtpProtocolText, ((bool)(resources.GetObject("smtpProtocolText.ShowHelp"))));
            // 
            // smtpFromAddressText
            // 
            this.formErrors.SetIconPadding(this.smtpFromAddressText, ((int)(resources.GetObject("smtpFromAddressText.IconPadding"))));
            resources.ApplyResources(this.smtpFromAddressText, "smtpFromAddressText");
            this.smtpFromAddressText.Name = "smtpFromAddressText";
            this.helpProvider1.SetShowHelp(this.smtpFromAddressText, ((bool)(resources.GetObject("smtpFromAddressText.ShowHelp"))));
            this.smtpFromAddressText.Validating += new System.ComponentModel.CancelEventHandler(this.smtpFromAddressText_Validating);
            // 
            // smtpPortNumeric
            // 
            resources.ApplyResources(this.smtpPortNumeric, "smtpPortNumeric");
            this.smtpPortNumeric.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.smtpPortNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.smtpPortNumeric.Name = "smtpPortNumeric";
            this.helpProvider1.SetShowHelp(this.smtpPortNumeric, ((bool)(resources.GetObject("smtpPortNumeric.ShowHelp"))));
            this.smtpPortNumeric.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // smtpSslEnabledCheck
            // 
            resources.ApplyResources(this.smtpSslEnabledCheck, "smtpSslEnabledCheck");
            this.smtpSslEnabledCheck.Name = "smtpSslEnabledCheck";
            this.helpProvider1.SetShowHelp(this.smtpSslEnabledCheck, ((bool)(resources.GetObject("smtpSslEnabledCheck.ShowHelp"))));
            this.smtpSslEnabledCheck.UseVisualStyleBackColor = true;
            // 
            // smtpPasswordText
            // 
            resources.ApplyResources(this.smtpPasswordText, "smtpPasswordText");
            this.smtpPasswordText.Name = "smtpPasswordText";
            this.helpProvider1.SetShowHelp(this.smtpPasswordText, ((bool)(resources.GetObject("smtpPasswordText.ShowHelp"))));
            // 
            // smtpServerText
            // 
            this.formErrors.SetIconPadding(this.smtpServerText, ((int)(resources.GetObject("smtpServerText.IconPadding"))));
            resources.ApplyResources(this.smtpServerText, "smtpServerText");
            this.smtpServerText.Name = "smtpServerText";
            this.helpProvider1.SetShowHelp(this.smtpServerText, ((bool)(resources.GetObject("smtpServerText.ShowHelp"))));
            this.smtpServerText.Validating += new System.ComponentModel.CancelEventHandler(this.smtpServerText_Validating);
            // 
            // smtpLoginText
            // 
            this.formErrors.SetIconPadding(this.smtpLoginText, ((int)(resources.GetObject("smtpLoginText.IconPadding"))));
            resources.ApplyResources(this.smtpLoginText, "smtpLoginText");
            this.smtpLoginText.Name = "smtpLoginText";
            this.helpProvider1.SetShowHelp(this.smtpLoginText, ((bool)(resources.GetObject("smtpLoginText.ShowHelp"))));
            this.smtpLoginText.Validating += new System.ComponentModel.CancelEventHandler(this.smtpLoginText_Validating);
            // 
            // tabReceiving
            // 
            this.tabReceiving.Controls.Add(this.enableReceivingCheck);
            this.tabReceiving.Controls.Add(this.receivingPanel);
            resources.ApplyResources(this.tabReceiving, "tabReceiving");
            this.tabReceiving.Name = "tabReceiving";
            this.helpProvider1.SetShowHelp(this.tabReceiving, ((bool)(resources.GetObject("tabReceiving.ShowHelp"))));
            this.tabReceiving.UseVisualStyleBackColor = true;
            // 
            // enableReceivingCheck
            // 
            resources.ApplyResources(this.enableReceivingCheck, "enableReceivingCheck");
            this.enableReceivingCheck.Name = "enableReceivingCheck";
            this.helpProvider1.SetShowHelp(this.enableReceivingCheck, ((bool)(resources.GetObject("enableReceivingCheck.ShowHelp"))));
            this.enableReceivingCheck.UseVisualStyleBackColor = true;
            this.enableReceivingCheck.CheckedChanged += new System.EventHandler(this.enableReceivingCheck_CheckedChanged);
            // 
            // receivingPanel
            // 
            this.receivingPanel.Controls.Add(label15);
            this.receivingPanel.Controls.Add(this.pop3ProtocolText);
            this.receivingPanel.Controls.Add(label5);
            this.receivingPanel.Controls.Add(label6);
            this.receivingPanel.Controls.Add(this.pop3PortNumeric);
            this.receivingPanel.Controls.Add(label7);
            this.receivingPanel.Controls.Add(this.pop3PasswordText);
            this.receivingPanel.Controls.Add(label8);
            this.receivingPanel.Controls.Add(this.pop3LoginText);
            this.receivingPanel.Controls.Add(this.pop3SslEnabledCheck);
            this.receivingPanel.Controls.Add(this.pop3ServerText);
            resources.ApplyResources(this.receivingPanel, "receivingPanel");
            this.receivingPanel.Name = "receivingPanel";
            this.helpProvider1.SetShowHelp(this.receivingPanel, ((bool)(resources.GetObject("receivingPanel.ShowHelp"))));
            // 
            // pop3ProtocolText
            // 
            resources.ApplyResources(this.pop3ProtocolText, "pop3ProtocolText");
            this.pop3ProtocolText.Name = "pop3ProtocolText";
            this.pop3ProtocolText.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.pop3ProtocolText, ((bool)(resources.GetObject("pop3ProtocolText.ShowHelp"))));
            // 
            // pop3PortNumeric
            // 
            resources.ApplyResources(this.pop3PortNumeric, "pop3PortNumeric");
            this.pop3PortNumeric.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.pop3PortNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pop3PortNumeric.Name = "pop3PortNumeric";
            this.helpProvider1.SetShowHelp(this.pop3PortNumeric, ((bool)(resources.GetObject("pop3PortNumeric.ShowHelp"))));
            this.pop3PortNumeric.Value = new decimal(new int[] {
            110,
            0,
            0,
            0});
            // 
            // pop3PasswordText
            // 
            resources.ApplyResources(this.pop3PasswordText, "pop3PasswordText");
            this.pop3PasswordText.Name = "pop3PasswordText";
            this.helpProvider1.SetShowHelp(this.pop3PasswordText, ((bool)(resources.GetObject("pop3PasswordText.ShowHelp"))));
            // 
            // pop3LoginText
            // 
            this.formErrors.SetIconPadding(this.pop3LoginText, ((int)(resources.GetObject("pop3LoginText.IconPadding"))));
            resources.ApplyResources(this.pop3LoginText, "pop3LoginText");
            this.pop3LoginText.Name = "pop3LoginText";
            this.helpProvider1.SetShowHelp(this.pop3LoginText, ((bool)(resources.GetObject("pop3LoginText.ShowHelp"))));
            this.pop3LoginText.Validating += new System.ComponentModel.CancelEventHandler(this.pop3LoginText_Validating);
            // 
            // pop3SslEnabledCheck
            // 
            resources.ApplyResources(this.pop3SslEnabledCheck, "pop3SslEnabledCheck");
            this.pop3SslEnabledCheck.Name = "pop3SslEnabledCheck";
            this.helpProvider1.SetShowHelp(this.pop3SslEnabledCheck, ((bool)(resources.GetObject("pop3SslEnabledCheck.ShowHelp"))));
            this.pop3SslEnabledCheck.UseVisualStyleBackColor = true;
            // 
            // pop3ServerText
            // 
            this.formErrors.SetIconPadding(this.pop3ServerText, ((int)(resources.GetObject("pop3ServerText.IconPadding"))));
            resources.ApplyResources(this.pop3ServerText, "pop3ServerText");
            this.pop3ServerText.Name = "pop3ServerText";
            this.helpProvider1.SetShowHelp(this.pop3ServerText, ((bool)(resources.GetObject("pop3ServerText.ShowHelp"))));
            this.pop3ServerText.Validating += new System.ComponentModel.CancelEventHandler(this.pop3ServerText_Validating);
            // 
            // tabProjectOnline
            // 
            this.tabProjectOnline.Controls.Add(this.projectOnlinePanel);
            this.tabProjectOnline.Controls.Add(this.enableProjectOnlineCheck);
            resources.ApplyResources(this.tabProjectOnline, "tabProjectOnline");
            this.tabProjectOnline.Name = "tabProjectOnline";
            this.helpProvider1.SetShowHelp(this.tabProjectOnline, ((bool)(resources.GetObject("tabProjectOnline.ShowHelp"))));
            this.tabProjectOnline.UseVisualStyleBackColor = true;
            // 
            // projectOnlinePanel
            // 
            this.projectOnlinePanel.Controls.Add(this.o365PasswordText);
            this.projectOnlinePanel.Controls.Add(this.o365UsernameText);
            this.projectOnlinePanel.Controls.Add(label17);
            this.projectOnlinePanel.Controls.Add(label16);
            resources.ApplyResources(this.projectOnlinePanel, "projectOnlinePanel");
            this.projectOnlinePanel.Name = "projectOnlinePanel";
            this.helpProvider1.SetShowHelp(this.projectOnlinePanel, ((bool)(resources.GetObject("projectOnlinePanel.ShowHelp"))));
            // 
            // o365PasswordText
            // 
            resources.ApplyResources(this.o365PasswordText, "o365PasswordText");
            this.o365PasswordText.Name = "o365PasswordText";
            this.helpProvider1.SetShowHelp(this.o365PasswordText, ((bool)(resources.GetObject("o365PasswordText.ShowHelp"))));
            // 
            // o365UsernameText
            // 
            resources.ApplyResources(this.o365UsernameText, "o365UsernameText");
            this.o365UsernameText.Name = "o365UsernameText";
            this.helpProvider1.SetShowHelp(this.o365UsernameText, ((bool)(resources.GetObject("o365UsernameText.ShowHelp"))));
            // 
            // enableProjectOnlineCheck
            // 
            resources.ApplyResources(this.enableProjectOnlineCheck, "enableProjectOnlineCheck");
            this.enableProjectOnlineCheck.Name = "enableProjectOnlineCheck";
            this.helpProvider1.SetShowHelp(this.enableProjectOnlineCheck, ((bool)(resources.GetObject("enableProjectOnlineCheck.ShowHelp"))));
            this.enableProjectOnlineCheck.UseVisualStyleBackColor = true;
            this.enableProjectOnlineCheck.CheckedChanged += new System.EventHandler(this.enableProjectOnlineCheck_CheckedChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.helpProvider1.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.helpProvider1.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // formErrors
            // 
            this.formErrors.ContainerControl = this;
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // FrmMainSettings
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.mainTabControl);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "MainSettingsLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Location = global::ProjectCommunicator.Properties.Settings.Default.MainSettingsLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMainSettings";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmMainSettings_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.FrmMainSettings_Shown);
            this.mainTabControl.ResumeLayout(false);
            this.tabRegistration.ResumeLayout(false);
            this.tabRegistration.PerformLayout();
            this.tabCommon.ResumeLayout(false);
            this.tabCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.docReturnLimit)).EndInit();
            this.tabSending.ResumeLayout(false);
            this.tabSending.PerformLayout();
            this.sendingPanel.ResumeLayout(false);
            this.sendingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smtpPortNumeric)).EndInit();
            this.tabReceiving.ResumeLayout(false);
            this.tabReceiving.PerformLayout();
            this.receivingPanel.ResumeLayout(false);
            this.receivingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pop3PortNumeric)).EndInit();
            this.tabProjectOnline.ResumeLayout(false);
            this.tabProjectOnline.PerformLayout();
            this.projectOnlinePanel.ResumeLayout(false);
            this.projectOnlinePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formErrors)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage tabRegistration;
        private System.Windows.Forms.TextBox regKeyText;
        private System.Windows.Forms.TextBox instIdText;
        private System.Windows.Forms.TabPage tabSending;
        private System.Windows.Forms.TabPage tabReceiving;
        private System.Windows.Forms.CheckBox pop3SslEnabledCheck;
        private System.Windows.Forms.NumericUpDown pop3PortNumeric;
        private System.Windows.Forms.TextBox pop3PasswordText;
        private System.Windows.Forms.TextBox pop3LoginText;
        private System.Windows.Forms.TextBox pop3ServerText;
        private System.Windows.Forms.TextBox smtpProtocolText;
        private System.Windows.Forms.TextBox smtpFromAddressText;
        private System.Windows.Forms.NumericUpDown smtpPortNumeric;
        private System.Windows.Forms.TextBox smtpPasswordText;
        private System.Windows.Forms.TextBox smtpLoginText;
        private System.Windows.Forms.TextBox smtpServerText;
        private System.Windows.Forms.CheckBox smtpSslEnabledCheck;
        private System.Windows.Forms.TextBox pop3ProtocolText;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ErrorProvider formErrors;
        private System.Windows.Forms.Label regStatusLabel;
        private System.Windows.Forms.Label regManual1Label;
        private System.Windows.Forms.Label regManual2Label;
        private System.Windows.Forms.TabPage tabCommon;
        private System.Windows.Forms.TextBox workVolResGroupText;
        private System.Windows.Forms.NumericUpDown docReturnLimit;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.CheckBox enableSendingCheck;
        private System.Windows.Forms.Panel sendingPanel;
        private System.Windows.Forms.CheckBox enableReceivingCheck;
        private System.Windows.Forms.Panel receivingPanel;
        private System.Windows.Forms.TabPage tabProjectOnline;
        private System.Windows.Forms.Panel projectOnlinePanel;
        private System.Windows.Forms.TextBox o365PasswordText;
        private System.Windows.Forms.TextBox o365UsernameText;
        private System.Windows.Forms.CheckBox enableProjectOnlineCheck;

    }
}
