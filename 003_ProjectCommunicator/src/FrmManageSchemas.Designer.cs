namespace ProjectCommunicator
{
	partial class FrmManageSchemas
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
			this.closeButton = new System.Windows.Forms.Button();
			this.schemasList = new System.Windows.Forms.ListBox();
			this.createButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.copyButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(359, 238);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "Закрыть";
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// schemasList
			// 
			this.schemasList.FormattingEnabled = true;
			this.schemasList.HorizontalScrollbar = true;
			this.schemasList.Location = new System.Drawing.Point(106, 13);
			this.schemasList.Name = "schemasList";
			this.schemasList.Size = new System.Drawing.Size(328, 212);
			this.schemasList.TabIndex = 0;
			this.schemasList.SelectedIndexChanged += new System.EventHandler(this.schemasList_SelectedIndexChanged);
			this.schemasList.DoubleClick += new System.EventHandler(this.schemasList_DoubleClick);
			// 
			// createButton
			// 
			this.createButton.Location = new System.Drawing.Point(13, 13);
			this.createButton.Name = "createButton";
			this.createButton.Size = new System.Drawing.Size(75, 23);
			this.createButton.TabIndex = 2;
			this.createButton.Text = "Создать";
			this.createButton.UseVisualStyleBackColor = true;
			this.createButton.Click += new System.EventHandler(this.createButton_Click);
			// 
			// editButton
			// 
			this.editButton.Enabled = false;
			this.editButton.Location = new System.Drawing.Point(13, 43);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(75, 23);
			this.editButton.TabIndex = 3;
			this.editButton.Text = "Изменить";
			this.editButton.UseVisualStyleBackColor = true;
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Enabled = false;
			this.deleteButton.Location = new System.Drawing.Point(13, 101);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(75, 23);
			this.deleteButton.TabIndex = 5;
			this.deleteButton.Text = "Удалить";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// copyButton
			// 
			this.copyButton.Enabled = false;
			this.copyButton.Location = new System.Drawing.Point(13, 72);
			this.copyButton.Name = "copyButton";
			this.copyButton.Size = new System.Drawing.Size(75, 23);
			this.copyButton.TabIndex = 4;
			this.copyButton.Text = "Копировать";
			this.copyButton.UseVisualStyleBackColor = true;
			this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
			// 
			// FrmManageSchemas
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(446, 273);
			this.Controls.Add(this.copyButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.createButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.schemasList);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ProjectCommunicator.Properties.Settings.Default, "ManageSchemasLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = global::ProjectCommunicator.Properties.Settings.Default.ManageSchemasLocation;
			this.MaximizeBox = false;
			this.Name = "FrmManageSchemas";
			this.Text = "Схемы экспорта/импорта";
			this.Shown += new System.EventHandler(this.FrmManageSchemas_Shown);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox schemasList;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Button createButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button copyButton;
	}
}
