using System.Linq;
using System.Windows.Forms;

namespace ProjectCommunicator
{
	/// <summary>
	/// Shows the lines an operation logged, in order.
	/// </summary>
	public partial class FrmOperationResult : Form
	{
		public FrmOperationResult(string title, OperationLog log)
		{
			InitializeComponent();
			Text = title;
			logText.Lines = log.Entries.Select(e => e.Value).ToArray();
		}
	}
}
