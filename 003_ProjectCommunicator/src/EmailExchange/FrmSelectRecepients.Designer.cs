namespace ProjectCommunicator.EmailExchange
{
	partial class FrmSelectRecepients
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
			this.sendButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fromScenario = new System.Windows.Forms.RadioButton();
			this.fixedEmails = new System.Windows.Forms.RadioButton();
			this.fixedEmailsBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// sendButton
			// 
			this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.sendButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.sendButton.Location = new System.Drawing.Point(373, 102);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(75, 23);
			this.sendButton.TabIndex = 3;
			this.sendButton.Text = "Отправить";
			this.sendButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(454, 102);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Отмена";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// fromScenario
			// 
			this.fromScenario.AutoSize = true;
			this.fromScenario.Checked = true;
			this.fromScenario.Location = new System.Drawing.Point(23, 23);
			this.fromScenario.Name = "fromScenario";
			this.fromScenario.Size = new System.Drawing.Size(343, 17);
			this.fromScenario.TabIndex = 0;
			this.fromScenario.TabStop = true;
			this.fromScenario.Text = "Получатели определяются настройками распределения задач";
			this.fromScenario.UseVisualStyleBackColor = true;
			// 
			// fixedEmails
			// 
			this.fixedEmails.AutoSize = true;
			this.fixedEmails.Location = new System.Drawing.Point(23, 57);
			this.fixedEmails.Name = "fixedEmails";
			this.fixedEmails.Size = new System.Drawing.Size(207, 17);
			this.fixedEmails.TabIndex = 1;
			this.fixedEmails.Text = "Отправить по следующим адресам:";
			this.fixedEmails.UseVisualStyleBackColor = true;
			this.fixedEmails.CheckedChanged += new System.EventHandler(this.fixedEmails_CheckedChanged);
			// 
			// fixedEmailsBox
			// 
			this.fixedEmailsBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fixedEmailsBox.Enabled = false;
			this.fixedEmailsBox.Location = new System.Drawing.Point(236, 56);
			this.fixedEmailsBox.Name = "fixedEmailsBox";
			this.fixedEmailsBox.Size = new System.Drawing.Size(293, 20);
			this.fixedEmailsBox.TabIndex = 2;
			this.fixedEmailsBox.TextChanged += new System.EventHandler(this.fixedEmailsBox_TextChanged);
			// 
			// FrmSelectRecepients
			// 
			this.AcceptButton = this.sendButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(542, 138);
			this.Controls.Add(this.fixedEmailsBox);
			this.Controls.Add(this.fixedEmails);
			this.Controls.Add(this.fromScenario);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.sendButton);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "SelectRecepientsLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Location = global::ProjectCommunicator.Properties.Settings.Default.SelectRecepientsLocation;
			this.MaximumSize = new System.Drawing.Size(900, 165);
			this.MinimumSize = new System.Drawing.Size(500, 165);
			this.Name = "FrmSelectRecepients";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 10, 10);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Выбор получателей";
			this.Shown += new System.EventHandler(this.FrmSelectRecepients_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.RadioButton fromScenario;
		private System.Windows.Forms.RadioButton fixedEmails;
		private System.Windows.Forms.TextBox fixedEmailsBox;
	}
}
