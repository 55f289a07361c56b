/*
 * Temporarily switches off screen updating, automatic recalculation and the planning wizard in the
 * running Project application, then restores them. Disable saves each original setting it changes
 * in a new AppState and flags it, and Revert restores only the flagged ones. Calls are meant to be
 * paired: Disable before a batch of work, then Revert with the returned object. EnableAll ignores
 * any saved state and forces every setting back on.
 */
namespace ProjectCommunicator
{
	// Отключает/замораживает серею обновлений внешнего интерфейса проекта, обсчетов, и т.д.
	// для повышения производительности
	public class AppState
	{
		/// <summary>
		/// All changed flags start false, so a state from Disable with no options set makes Revert
		/// do nothing.
		/// </summary>
		public AppState()
		{
			calcModeChanged = false;
			screenUpdatingChanged = false;
			planningWizardChanged = false;

		}

		static public AppState Disable(bool disableCalculation = false, bool disableScreen = false, bool disablePlanningWizard = false)
		{
			AppState state = new AppState();

			if (disableScreen)
			{
				state.screenUpdatingChanged = true;
				state.screenUpdating = PBApp.MSPApp.ScreenUpdating;
				PBApp.MSPApp.ScreenUpdating = false;
			}

			if (disableCalculation)
			{
				// The old mode is saved and flagged even if the write below fails, so Revert will
				// still try to restore it.
				state.calcModeChanged = true;
				state.calcMode = PBApp.MSPApp.Calculation;
				try
				{	// в некоторых ИУ свойством Calculation не разрешена запись
					PBApp.MSPApp.Calculation = Microsoft.Office.Interop.MSProject.PjCalculation.pjManual;
				}
				catch { }
			}

			if (disablePlanningWizard)
			{
				state.planningWizardChanged = true;
				state.planningWizard = PBApp.MSPApp.DisplayPlanningWizard;
				PBApp.MSPApp.DisplayPlanningWizard = false;
			}

			return state;
		}

		static public void Revert(AppState state)
		{
			if (state.calcModeChanged)
			{
				try
				{
					// Recalculates once before switching back to automatic, so edits made in
					// manual mode are reflected; any error is swallowed.
					if (state.calcMode == Microsoft.Office.Interop.MSProject.PjCalculation.pjAutomatic)
						PBApp.MSPApp.CalculateProject();
				}
				catch { }
				try
				{	// в некоторых ИУ свойством Calculation не разрешена запись
					PBApp.MSPApp.Calculation = state.calcMode;
				}
				catch { }
			}

			if (state.screenUpdatingChanged)
			{
				PBApp.MSPApp.ScreenUpdating = state.screenUpdating;
			}

			if (state.planningWizardChanged)
			{
				PBApp.MSPApp.DisplayPlanningWizard = state.planningWizard;
			}
		}

		static public void EnableAll()
		{
			try
			{
				// Both calls share one try, so if CalculateProject throws, calculation is not set
				// to automatic; screen updating and the wizard are still turned on.
				PBApp.MSPApp.CalculateProject();
				PBApp.MSPApp.Calculation = Microsoft.Office.Interop.MSProject.PjCalculation.pjAutomatic;
			}
			catch { }

			PBApp.MSPApp.ScreenUpdating = true;
			PBApp.MSPApp.DisplayPlanningWizard = true;
		}

		/// <summary>
		/// Each Changed flag tells whether its paired saved value is meaningful; unflagged values
		/// keep their defaults and Revert does not restore them.
		/// </summary>
		private bool calcModeChanged;
		private Microsoft.Office.Interop.MSProject.PjCalculation calcMode;

		private bool screenUpdatingChanged;
		private bool screenUpdating;

		private bool planningWizardChanged;
		private bool planningWizard;

		public override string ToString()
		{
			return "AppState(" + calcMode + ", " + screenUpdating + ", " + planningWizard + ")";
		}
	}
}
