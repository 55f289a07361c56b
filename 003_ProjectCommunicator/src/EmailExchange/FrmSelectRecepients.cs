/*
 * Dialog that lets the user take recipients from the task distribution settings or type a fixed,
 * semicolon-separated address list. Value reads the radio choice and parses the text box each time
 * it is read, building a new info object. Send stays disabled while the fixed option is chosen and
 * the box is empty.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ProjectCommunicator.EmailExchange
{
	public partial class FrmSelectRecepients : Form
	{
		public enum EmailSearchTypes
		{
			FromScenario,
			Fixed
		}

		public class EmailSearchInfo
		{
			private EmailSearchTypes emailSearchType;
			private string[] emails = new string[0];

			public EmailSearchInfo(EmailSearchTypes emailSearchType, string[] emails)
			{
				this.emailSearchType = emailSearchType;
				this.emails = emails;
			}

			public EmailSearchTypes EmaiSearchType { get { return emailSearchType; } }
			public string[] Emails { get { return emails; } }
		}

		public FrmSelectRecepients()
		{
			InitializeComponent();
		}

		public ExcelExchange.EmailSearchInfo Value { get { return new ExcelExchange.EmailSearchInfo(emailSearchType, emails); } }

		private string[] emails
		{
			get
			{
				// Splits on semicolons and drops empty pieces, then trims; "a@x; b@y;" gives "a@x"
				// and "b@y", while a whitespace-only piece survives as an empty string.
				string[] emailsString = fixedEmailsBox.Text.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
				return emailsString.Select(e => e.Trim()).ToArray();
			}
		}

		private ExcelExchange.EmailSearchTypes emailSearchType
		{
			get
			{
				if (fixedEmails.Checked)
					return ExcelExchange.EmailSearchTypes.Fixed;
				else
					return ExcelExchange.EmailSearchTypes.FromScenario;
			}
		}

		private void fixedEmails_CheckedChanged(object sender, EventArgs e)
		{
			fixedEmailsBox.Enabled = fixedEmails.Checked;
			// With the fixed option off, Send is always enabled; with it on, only if the box has
			// text.
			sendButton.Enabled = !fixedEmailsBox.Enabled || fixedEmailsBox.Text.Length > 0;
		}

		private void fixedEmailsBox_TextChanged(object sender, EventArgs e)
		{
			// The box is enabled only while the fixed option is chosen, so the text length alone
			// decides here.
			sendButton.Enabled = fixedEmailsBox.Text.Length > 0;
		}

		private void FrmSelectRecepients_Shown(object sender, EventArgs e)
		{
			PBApp.FixWindowLocation(this);
		}
	}
}
