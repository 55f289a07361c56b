// Stand-in for Microsoft Project's Application (with _MSProject, the active cell, the selection and the profiles):
// the host's state that PlanBridge reads and drives. The host program sets ActiveProject and SelectedItem.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
	public interface _MSProject
	{
		Project ActiveProject { get; }
		Cell ActiveCell { get; }
	}

	public partial class Application : _MSProject
	{
		/// <summary>Field names of a Russian user interface, where they differ from the constant names.</summary>
		static readonly Dictionary<PjField, string> russianNames = new Dictionary<PjField, string>
		{
			{ PjField.pjTaskName, "Название" }, { PjField.pjTaskDuration, "Длительность" }, { PjField.pjTaskStart, "Начало" },
			{ PjField.pjTaskFinish, "Окончание" }, { PjField.pjTaskWork, "Трудозатраты" }, { PjField.pjTaskCost, "Затраты" },
		};

		List<Task> selection = new List<Task>();

		public Application()
		{
			Calculation = PjCalculation.pjAutomatic;
			ScreenUpdating = true;
			DisplayPlanningWizard = true;
			Version = "16.0";
			LanguageID = 1033;
			Profiles = new Profiles();
			Projects = new List<Project>();
		}

		/// <summary>The user interface language (1033 English, 1049 Russian).</summary>
		public int LanguageID { get; set; }
		public string Version { get; set; }
		public List<Project> Projects { get; private set; }
		public Project ActiveProject { get; set; }
		/// <summary>The task, resource or assignment under the host's selected cell.</summary>
		public object SelectedItem { get; set; }
		public PjCalculation Calculation { get; set; }
		public bool ScreenUpdating { get; set; }
		public bool DisplayPlanningWizard { get; set; }
		public Profiles Profiles { get; private set; }
		public string ListSeparator { get { return CultureInfo.CurrentCulture.TextInfo.ListSeparator; } }
		public string DecimalSeparator { get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; } }
		public Cell ActiveCell { get { return new Cell(SelectedItem); } }

		public Selection ActiveSelection
		{
			get { return ActiveProject == null ? null : new Selection(new Tasks(ActiveProject, selection)); }
		}

		public Project FileNew()
		{
			var project = new Project(this, "Project" + (Projects.Count + 1));
			Projects.Add(project);
			ActiveProject = project;
			return project;
		}

		public void CalculateProject()
		{
		}

		public string FieldConstantToFieldName(PjField Field)
		{
			string name;
			if (LanguageID == 1049 && russianNames.TryGetValue(Field, out name))
				return name;
			return Field.ToString().Replace("pjTask", string.Empty).Replace("pjResource", string.Empty);
		}

		public string CustomFieldGetName(PjField FieldID)
		{
			string name;
			return ActiveProject != null && ActiveProject.customFieldNames.TryGetValue((int)FieldID, out name) ? name : null;
		}

		public string CustomFieldGetName(PjCustomField FieldID)
		{
			return CustomFieldGetName((PjField)FieldID);
		}

		public bool CustomFieldRename(PjCustomField FieldID, string NewName)
		{
			ActiveProject.customFieldNames[(int)FieldID] = NewName;
			return true;
		}

		public bool ViewApply(object Name, object SinglePane = null, object Toggle = null)
		{
			View view = ActiveProject.views.FirstOrDefault(v => v.Name == (string)Name);
			if (view == null)
				throw new COMException("No view named " + Name);
			ActiveProject.CurrentView = view.Name;
			return true;
		}

		public bool ViewApplyEx(object Name = null, object SinglePane = null, object Toggle = null, object NewWindow = null, object ViewType = null)
		{
			return ViewApply((PjViewType)ViewType == PjViewType.pjResourceSheet ? "Resource Sheet" : "Task Sheet");
		}

		public bool TableApply(object Name)
		{
			if (!ActiveProject.tables.Any(t => t.Name == (string)Name))
				throw new COMException("No table named " + Name);
			ActiveProject.CurrentTable = (string)Name;
			return true;
		}

		/// <summary>Applies a task filter by name; an unknown name is refused as the host refuses it.</summary>
		public bool FilterApply(object Name, object Highlight = null, object Value1 = null, object Value2 = null)
		{
			if (ActiveProject == null || !ActiveProject.filters.ContainsKey((string)Name))
				throw new COMException("No filter named " + Name);
			ActiveProject.CurrentFilter = ActiveProject.filters.Keys.First(k => k.Equals((string)Name, StringComparison.OrdinalIgnoreCase));
			return true;
		}

		public bool OutlineShowAllTasks()
		{
			return true;
		}

		public bool SelectAll()
		{
			selection = ActiveProject.VisibleTasks();
			return true;
		}

		/// <summary>The filter dialog of the host: refused when no project is open.</summary>
		public bool Filters()
		{
			if (ActiveProject == null)
				throw new COMException("No project is open.");
			return true;
		}
	}

	/// <summary>The selected cell: what lies under it, refused when it is not of the kind asked for.</summary>
	public class Cell
	{
		readonly object item;

		internal Cell(object item)
		{
			this.item = item;
		}

		public Task Task
		{
			get
			{
				if (item is Assignment)
					return ((Assignment)item).Task;
				return item as Task ?? throw new COMException("The active cell holds no task.");
			}
		}

		public Resource Resource { get { return item as Resource ?? throw new COMException("The active cell holds no resource."); } }
		public Assignment Assignment { get { return item as Assignment ?? throw new COMException("The active cell holds no assignment."); } }
	}

	public class Selection
	{
		internal Selection(Tasks tasks)
		{
			Tasks = tasks;
		}

		public Tasks Tasks { get; private set; }
	}

	public class Profiles
	{
		public Profiles()
		{
			ActiveProfile = new Profile();
		}

		public Profile ActiveProfile { get; set; }
	}

	/// <summary>The active profile: local by default; a host may make it an online server profile with a server address.</summary>
	public class Profile
	{
		public PjProfileType Type { get; set; }
		public PjProfileConnectionState ConnectionState { get; set; }
		public string Server { get; set; }
	}
}
