namespace ProjectCommunicator.ResColumns
{
    partial class FrmColumnsList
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
            System.Windows.Forms.Button closeButton;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmColumnsList));
            closeButton = new System.Windows.Forms.Button();
            this.columnsGridView = new System.Windows.Forms.DataGridView();
            this.titleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fieldColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.resourceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.directionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.assignmentDataTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.columnsGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // columnsGridView
            // 
            this.columnsGridView.AllowUserToAddRows = false;
            this.columnsGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.columnsGridView, "columnsGridView");
            this.columnsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.columnsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.titleColumn,
            this.fieldColumn,
            this.resourceColumn,
            this.directionColumn,
            this.assignmentDataTypeColumn});
            this.columnsGridView.MultiSelect = false;
            this.columnsGridView.Name = "columnsGridView";
            this.columnsGridView.ReadOnly = true;
            this.columnsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.columnsGridView.SelectionChanged += new System.EventHandler(this.columnsGridView_SelectionChanged);
            // 
            // titleColumn
            // 
            this.titleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.titleColumn, "titleColumn");
            this.titleColumn.Name = "titleColumn";
            this.titleColumn.ReadOnly = true;
            // 
            // fieldColumn
            // 
            resources.ApplyResources(this.fieldColumn, "fieldColumn");
            this.fieldColumn.Name = "fieldColumn";
            this.fieldColumn.ReadOnly = true;
            // 
            // resourceColumn
            // 
            this.resourceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.resourceColumn, "resourceColumn");
            this.resourceColumn.Name = "resourceColumn";
            this.resourceColumn.ReadOnly = true;
            // 
            // directionColumn
            // 
            resources.ApplyResources(this.directionColumn, "directionColumn");
            this.directionColumn.Name = "directionColumn";
            this.directionColumn.ReadOnly = true;
            // 
            // assignmentDataTypeColumn
            // 
            resources.ApplyResources(this.assignmentDataTypeColumn, "assignmentDataTypeColumn");
            this.assignmentDataTypeColumn.Name = "assignmentDataTypeColumn";
            this.assignmentDataTypeColumn.ReadOnly = true;
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // FrmColumnsList
            // 
            this.AcceptButton = closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = closeButton;
            this.Controls.Add(this.editButton);
            this.Controls.Add(closeButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.columnsGridView);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "ColumnsListLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Location = global::ProjectCommunicator.Properties.Settings.Default.ColumnsListLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmColumnsList";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmColumnsList_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmColumnsList_FormClosing);
            this.Shown += new System.EventHandler(this.FrmColumnsList_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.columnsGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView columnsGridView;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn titleColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn resourceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn directionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn assignmentDataTypeColumn;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
