using System.Windows.Forms;

using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.Licensing
{
	/// <summary>
	/// What an unregistered copy may do: it waits through the trial notice before an import and
	/// refuses projects over the task limit.
	/// </summary>
	public static class Policy
	{
		public const int TaskLimit = 100;

		/// <summary>
		/// An unregistered copy shows the trial notice with its countdown and goes on only on OK.
		/// </summary>
		public static bool TrialDelayAndContinue()
		{
			if (RegistrationManager.Instance.AppRegistered)
				return true;
			using (var frm = new FrmDelay( PBApp.Name, TxtGeneral.Licensing_TrialNotification ))
				return frm.ShowDialog() == DialogResult.OK;
		}

		public static void CheckTaskQty( Project project )
		{
			int count = project.Tasks.Count;
			if (!RegistrationManager.Instance.AppRegistered && count > TaskLimit)
				throw new RestrictionException( string.Format( TxtGeneral.Licensing_Exception_TaskQty, count, TaskLimit ) );
		}

		public static void HandleRestrictionException( RestrictionException ex )
		{
			MessageBox.Show( ex.Message, PBApp.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}
	}
}
