using System;
using System.Windows.Forms;

namespace ProjectCommunicator
{
	/// <summary>
	/// Shows an error's message; the details (the whole exception) open on request.
	/// </summary>
	public partial class FrmErrorMessage : Form
	{
		public FrmErrorMessage( string title, Exception ex )
		{
			InitializeComponent();
			Text = PBApp.Name + " - " + title;
			messageLabel.Text = ex.Message;
			detailsButton.Text = TxtGeneral.Details;
			detailsText.Text = ex.ToString();
		}

		private void detailsButton_Click( object sender, EventArgs e )
		{
			detailsText.Visible = !detailsText.Visible;
			Height += detailsText.Visible ? detailsText.Height + 12 : -(detailsText.Height + 12);
		}
	}
}
