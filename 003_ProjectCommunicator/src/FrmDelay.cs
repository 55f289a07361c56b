/*
 * Shows a message in a dialog whose OK button counts down from ten seconds and then reads
 * Continue. Escape closes the dialog at any time, and links in the text are opened with
 * Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ProjectCommunicator
{
	public class FrmDelay : Form
	{
		private readonly Timer timer = new Timer();
		private int totalDelay = 10000; // total delay in ms
		private int timerStep = 1000; // timer tick interval in ms
		private int currentDelay;

		private System.ComponentModel.IContainer components;
		private Button okButton;
		private Panel panel1;
		private RichTextBox messageBox;

		public FrmDelay(string header, string message)
		{
			InitializeComponent();
			Text = header;
			messageBox.Text = message;
			okButton.Text = (totalDelay / timerStep).ToString();
			timer.Interval = timerStep;
			timer.Tick += timer_Tick;
			timer.Start();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void timer_Tick(object sender, EventArgs e)
		{ 
			currentDelay += timer.Interval;
			// The test uses equality, so totalDelay must be a whole multiple of timerStep. With
			// 10000 and 1000, the button shows 9 down to 1 and reaches Continue on the tenth tick.
			if (currentDelay == totalDelay)
			{
				timer.Stop();
				okButton.Text = TxtGeneral.Continue;
				okButton.Enabled = true;
				okButton.Focus();
			}
			else
			{
				okButton.Text = ((totalDelay - currentDelay) / timerStep).ToString();
			}
		}

		private void FrmDelay_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stops the timer so that no tick updates the button after the form has closed.
			timer.Stop();
		}

		private void messageBox_LinkClicked(object sender, LinkClickedEventArgs e)
		{
		    try
		    {
		        // Any failure to open the link is swallowed.
		        Process.Start(e.LinkText);
		    }
		    catch
		    {
                // ignored
		    }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDelay));
			this.okButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.messageBox = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.messageBox);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// messageBox
			// 
			this.messageBox.BackColor = System.Drawing.SystemColors.Control;
			this.messageBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.messageBox, "messageBox");
			this.messageBox.Name = "messageBox";
			this.messageBox.ReadOnly = true;
			this.messageBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.messageBox_LinkClicked);
			// 
			// FrmDelay
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.okButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDelay";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmDelay_FormClosed);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
