namespace ProjectCommunicator {
	using System.Collections.Generic;

	using MSProject = Microsoft.Office.Interop.MSProject;

	/// <summary>Позволяет отключать отдельные функции MSP и возвращать их состояние (сначала отключенное).</summary>
	public class AppStateManager {
		/// <summary>
		/// Static, so nesting is shared across all callers: every Disable must be matched by one
		/// RevertLast, in reverse order.
		/// </summary>
		private static Stack<AppState> stateStack = new Stack<AppState>();

		/// <summary>Временное отключить вычисления для проекта, перерисовку экрана и автопланирование.</summary>
		/// <param name="disableCalculation">Отключить автоматические вычисления?</param>
		/// <param name="disableScreen">Отключить перерисовку экрана?</param>
		/// <param name="disablePlanningWizard">Отключить автопланирование?</param>
		public static void Disable(bool disableCalculation = false, bool disableScreen = false,
			bool disablePlanningWizard = false)
		{
			var state = new AppState();
			// Each setting is captured only when it is actually changed, so a later revert leaves
			// untouched settings alone.
			if( disableScreen ) {
				state.screenUpdatingChanged = true;
				state.screenUpdating = PBApp.MSPApp.ScreenUpdating;
				PBApp.MSPApp.ScreenUpdating = false;
			}
			if( disableCalculation ) {
				state.calcModeChanged = true;
				state.calcMode = PBApp.MSPApp.Calculation;
				// когда документа нет, отключается/включается только
				// для существующего документа, для новых он остается прежним
				try {
					// Setting the mode can throw when no project is open; the failure is ignored
					// but calcModeChanged still marks it for revert.
					PBApp.MSPApp.Calculation = MSProject.PjCalculation.pjManual;
				} catch {
				}
			}
			if( disablePlanningWizard ) {
				state.planningWizardChanged = true;
				state.planningWizard = PBApp.MSPApp.DisplayPlanningWizard;
				PBApp.MSPApp.DisplayPlanningWizard = false;
			}
			stateStack.Push(state);
		}

		/// <summary>Отменяет последние действия. Возвращает true, если была хотя бы одна отмена.</summary>
		public static bool RevertLast() {
			if( stateStack.Count == 0 ) {
				return false;
			}
			var state = stateStack.Pop();
			if( state.calcModeChanged ) {
				// запуск вычисления
				try {
					// Recalculates before restoring automatic mode so that changes made during
					// manual mode are applied; a failure is ignored.
					if( state.calcMode == MSProject.PjCalculation.pjAutomatic ) {
						PBApp.MSPApp.CalculateProject();
					}
				} catch {
				}
				try {
					PBApp.MSPApp.Calculation = state.calcMode;
				} catch {
				}
			}
			if( state.screenUpdatingChanged ) {
				PBApp.MSPApp.ScreenUpdating = state.screenUpdating;
			}
			if( state.planningWizardChanged ) {
				PBApp.MSPApp.DisplayPlanningWizard = state.planningWizard;
			}
			return true;
		}

		/// <summary>Выключает все отключения. Для случаев крайней необходимости.</summary>
		public static void RevertAll() {
			// Unwinds the stack from the top, ending with the values saved by the earliest
			// Disable.
			while( RevertLast() ) {
			}
		}

		/// <summary>Включить все автоматически.</summary>
		public static void EnableAll() {
			// Forces everything on regardless of the stack; the stack is not cleared, so later
			// reverts may restore older values.
			try {
				PBApp.MSPApp.CalculateProject();
				PBApp.MSPApp.Calculation = MSProject.PjCalculation.pjAutomatic;
			} catch {
			}
			PBApp.MSPApp.ScreenUpdating = true;
			PBApp.MSPApp.DisplayPlanningWizard = true;
		}

		class AppState {
			public AppState() {
				calcModeChanged = false;
				screenUpdatingChanged = false;
				planningWizardChanged = false;
			}

			public bool calcModeChanged { get; set; }
			public MSProject.PjCalculation calcMode { get; set; }
			public bool screenUpdatingChanged { get; set; }
			public bool screenUpdating { get; set; }
			public bool planningWizardChanged { get; set; }
			public bool planningWizard { get; set; }
			
			public override string ToString() {
				return "AppState(" + calcMode + ", " + screenUpdating + ", " + planningWizard + ")";
			}
		}
	}
}
