namespace ProjectCommunicator.ResColumns
{
   partial class FrmSelectColumns
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.Windows.Forms.Button cancelButton;
         System.Windows.Forms.Label label1;
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelectColumns));
         cancelButton = new System.Windows.Forms.Button();
         label1 = new System.Windows.Forms.Label();
         this.okButton = new System.Windows.Forms.Button();
         this.columnsListBox = new System.Windows.Forms.CheckedListBox();
         this.checkButton = new System.Windows.Forms.Button();
         this.uncheckButton = new System.Windows.Forms.Button();
         this.helpProvider1 = new System.Windows.Forms.HelpProvider();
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
         // okButton
         // 
         resources.ApplyResources(this.okButton, "okButton");
         this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.okButton.Name = "okButton";
         this.okButton.UseVisualStyleBackColor = true;
         this.okButton.Click += new System.EventHandler(this.okButton_Click);
         // 
         // columnsListBox
         // 
         this.columnsListBox.CheckOnClick = true;
         this.columnsListBox.FormattingEnabled = true;
         resources.ApplyResources(this.columnsListBox, "columnsListBox");
         this.columnsListBox.Name = "columnsListBox";
         // 
         // checkButton
         // 
         resources.ApplyResources(this.checkButton, "checkButton");
         this.checkButton.Name = "checkButton";
         this.checkButton.UseVisualStyleBackColor = true;
         this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
         // 
         // uncheckButton
         // 
         resources.ApplyResources(this.uncheckButton, "uncheckButton");
         this.uncheckButton.Name = "uncheckButton";
         this.uncheckButton.UseVisualStyleBackColor = true;
         this.uncheckButton.Click += new System.EventHandler(this.uncheckButton_Click);
         // 
         // helpProvider1
         // 
         resources.ApplyResources(this.helpProvider1, "helpProvider1");
         // 
         // FrmSelectColumns
         // 
         this.AcceptButton = this.okButton;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = cancelButton;
         this.Controls.Add(this.uncheckButton);
         this.Controls.Add(this.checkButton);
         this.Controls.Add(label1);
         this.Controls.Add(this.columnsListBox);
         this.Controls.Add(cancelButton);
         this.Controls.Add(this.okButton);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.HelpButton = true;
         this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
         this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FrmSelectColumns";
         this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
         this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmSelectColumns_HelpButtonClicked);
         this.ResumeLayout(false);

      }

        #endregion
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckedListBox columnsListBox;
        private System.Windows.Forms.Button checkButton;
        private System.Windows.Forms.Button uncheckButton;
      private System.Windows.Forms.HelpProvider helpProvider1;
   }
}
