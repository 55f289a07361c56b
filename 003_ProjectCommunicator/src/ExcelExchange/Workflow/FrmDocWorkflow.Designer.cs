namespace ProjectCommunicator.ExcelExchange.Workflow
{
	partial class FrmDocWorkflow
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button receiveButton;
		private System.Windows.Forms.Button importButton;
		private System.Windows.Forms.Button repeatExportButton;
		private System.Windows.Forms.CheckBox showLoadedItems;
		private System.Windows.Forms.Button openButton;
		private System.Windows.Forms.Button delButton;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private CustomListView listView;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDocWorkflow));
			this.receiveButton = new System.Windows.Forms.Button();
			this.importButton = new System.Windows.Forms.Button();
			this.repeatExportButton = new System.Windows.Forms.Button();
			this.showLoadedItems = new System.Windows.Forms.CheckBox();
			this.openButton = new System.Windows.Forms.Button();
			this.delButton = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.listView = new ProjectCommunicator.ExcelExchange.Workflow.CustomListView();
			((System.ComponentModel.ISupportInitialize)(this.listView)).BeginInit();
			this.SuspendLayout();
			// 
			// receiveButton
			// 
			resources.ApplyResources(this.receiveButton, "receiveButton");
			this.receiveButton.Name = "receiveButton";
			this.helpProvider1.SetShowHelp(this.receiveButton, ((bool)(resources.GetObject("receiveButton.ShowHelp"))));
			this.receiveButton.UseVisualStyleBackColor = true;
			this.receiveButton.Click += new System.EventHandler(this.receiveButton_Click);
			// 
			// importButton
			// 
			resources.ApplyResources(this.importButton, "importButton");
			this.importButton.Name = "importButton";
			this.helpProvider1.SetShowHelp(this.importButton, ((bool)(resources.GetObject("importButton.ShowHelp"))));
			this.importButton.UseVisualStyleBackColor = true;
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// repeatExportButton
			// 
			resources.ApplyResources(this.repeatExportButton, "repeatExportButton");
			this.repeatExportButton.Name = "repeatExportButton";
			this.helpProvider1.SetShowHelp(this.repeatExportButton, ((bool)(resources.GetObject("repeatExportButton.ShowHelp"))));
			this.repeatExportButton.UseVisualStyleBackColor = true;
			this.repeatExportButton.Click += new System.EventHandler(this.repeatExportButton_Click);
			// 
			// showLoadedItems
			// 
			resources.ApplyResources(this.showLoadedItems, "showLoadedItems");
			this.showLoadedItems.Name = "showLoadedItems";
			this.helpProvider1.SetShowHelp(this.showLoadedItems, ((bool)(resources.GetObject("showLoadedItems.ShowHelp"))));
			this.showLoadedItems.UseVisualStyleBackColor = true;
			this.showLoadedItems.CheckedChanged += new System.EventHandler(this.showLoadedItems_CheckedChanged);
			// 
			// openButton
			// 
			resources.ApplyResources(this.openButton, "openButton");
			this.openButton.Name = "openButton";
			this.helpProvider1.SetShowHelp(this.openButton, ((bool)(resources.GetObject("openButton.ShowHelp"))));
			this.openButton.UseVisualStyleBackColor = true;
			this.openButton.Click += new System.EventHandler(this.openButton_Click);
			// 
			// delButton
			// 
			resources.ApplyResources(this.delButton, "delButton");
			this.delButton.Name = "delButton";
			this.helpProvider1.SetShowHelp(this.delButton, ((bool)(resources.GetObject("delButton.ShowHelp"))));
			this.delButton.UseVisualStyleBackColor = true;
			this.delButton.Click += new System.EventHandler(this.delButton_Click);
			// 
			// helpProvider1
			// 
			resources.ApplyResources(this.helpProvider1, "helpProvider1");
			// 
			// listView
			// 
			resources.ApplyResources(this.listView, "listView");
			this.listView.Name = "listView";
			this.helpProvider1.SetShowHelp(this.listView, ((bool)(resources.GetObject("listView.ShowHelp"))));
			// 
			// FrmDocWorkflow
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Controls.Add(this.delButton);
			this.Controls.Add(this.openButton);
			this.Controls.Add(this.showLoadedItems);
			this.Controls.Add(this.repeatExportButton);
			this.Controls.Add(this.importButton);
			this.Controls.Add(this.receiveButton);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "DocWorkflowLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.HelpButton = true;
			this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Location = global::ProjectCommunicator.Properties.Settings.Default.DocWorkflowLocation;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDocWorkflow";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmDocWorkflow_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDocWorkflow_FormClosing);
			this.Shown += new System.EventHandler(this.FrmDocWorkflow_Shown);
			((System.ComponentModel.ISupportInitialize)(this.listView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
