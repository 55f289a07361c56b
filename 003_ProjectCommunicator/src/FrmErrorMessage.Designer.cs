namespace ProjectCommunicator
{
	partial class FrmErrorMessage
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmErrorMessage));
			this.messageLabel = new System.Windows.Forms.Label();
			this.detailsButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.detailsText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			resources.ApplyResources(this.messageLabel, "messageLabel");
			this.messageLabel.Name = "messageLabel";
			// 
			// detailsButton
			// 
			resources.ApplyResources(this.detailsButton, "detailsButton");
			this.detailsButton.Name = "detailsButton";
			this.detailsButton.UseVisualStyleBackColor = true;
			this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// detailsText
			// 
			resources.ApplyResources(this.detailsText, "detailsText");
			this.detailsText.Name = "detailsText";
			this.detailsText.ReadOnly = true;
			// 
			// FrmErrorMessage
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.detailsText);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.detailsButton);
			this.Controls.Add(this.messageLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmErrorMessage";
			this.ShowIcon = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.Button detailsButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox detailsText;
	}
}
