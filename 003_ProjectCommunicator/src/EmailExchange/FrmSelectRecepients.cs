using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ProjectCommunicator.ExcelExchange;

namespace ProjectCommunicator.EmailExchange
{
	public partial class FrmSelectRecepients : Form
	{
		public FrmSelectRecepients()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Built fresh from the controls on every read; Emails is filled even when the type is
		/// FromScenario.
		/// </summary>
		public EmailSearchInfo Value { get { return new EmailSearchInfo(emailSearchType, emails); } }

		private string[] emails
		{
			get
			{
				// Entries are split on ";" with empty ones dropped, then trimmed; "a; b;" gives
				// {"a", "b"}.
				string[] emailsString = fixedEmailsBox.Text.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
				return emailsString.Select(e => e.Trim()).ToArray();
			}
		}

		private EmailSearchTypes emailSearchType
		{
			get
			{
				if (fixedEmails.Checked)
					return EmailSearchTypes.Fixed;
				else
					return EmailSearchTypes.FromScenario;
			}
		}

		private void fixedEmails_CheckedChanged(object sender, EventArgs e)
		{
			fixedEmailsBox.Enabled = fixedEmails.Checked;
			// Send is allowed when scenario recipients are used, or when the fixed box holds any
			// text.
			sendButton.Enabled = !fixedEmailsBox.Enabled || fixedEmailsBox.Text.Length > 0;
		}

		private void fixedEmailsBox_TextChanged(object sender, EventArgs e)
		{
			sendButton.Enabled = fixedEmailsBox.Text.Length > 0;
		}

		private void FrmSelectRecepients_Shown(object sender, EventArgs e)
		{
			PBApp.FixWindowLocation(this);
		}
	}
}
