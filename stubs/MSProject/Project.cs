// Stand-in for Microsoft Project's Project (and _IProjectDoc, Tasks, views, tables and filters): one in-memory
// project. A new project starts on the next working day with an empty task and resource list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
	public interface _IProjectDoc
	{
		void Activate();
	}

	public class Project : _IProjectDoc
	{
		internal readonly Application application;
		internal readonly List<Task> taskList = new List<Task>();
		internal readonly List<Resource> resourceList = new List<Resource>();
		internal readonly Dictionary<int, string> customFieldNames = new Dictionary<int, string>();
		/// <summary>
		/// Only four views in this stub; Microsoft Project offers many more, such as Calendar and
		/// Network Diagram.
		/// </summary>
		internal readonly List<View> views = new List<View>
		{
			new View("Gantt Chart", PjItemType.pjTaskItem), new View("Task Sheet", PjItemType.pjTaskItem),
			new View("Task Usage", PjItemType.pjTaskItem), new View("Resource Sheet", PjItemType.pjResourceItem),
		};
		/// <summary>
		/// Each table holds only these columns, while the tables of the same names in Microsoft
		/// Project have more, such as Indicators and, in Entry, Predecessors.
		/// </summary>
		internal readonly List<Table> tables = new List<Table>
		{
			new Table("Entry", PjField.pjTaskName, PjField.pjTaskDuration, PjField.pjTaskStart, PjField.pjTaskFinish, PjField.pjTaskResourceNames),
			new Table("Work", PjField.pjTaskName, PjField.pjTaskWork, PjField.pjTaskActualWork, PjField.pjTaskRemainingWork),
			new Table("Cost", PjField.pjTaskName, PjField.pjTaskCost, PjField.pjTaskActualCost, PjField.pjTaskBaselineCost),
		};
		/// <summary>The task filters by name; the view shows the tasks the current filter keeps.</summary>
		internal readonly Dictionary<string, Func<Task, bool>> filters = new Dictionary<string, Func<Task, bool>>(StringComparer.OrdinalIgnoreCase)
		{
			{ "All Tasks", t => true },
			{ "Incomplete Tasks", t => (short)t.PercentWorkComplete < 100 },
			{ "Completed Tasks", t => (short)t.PercentWorkComplete == 100 },
			{ "Summary Tasks", t => t.Summary },
			{ "Milestones", t => (int)t.Duration == 0 },
		};
		internal int lastUid;
		internal Guid guid = Guid.NewGuid();

		internal Project(Application application, string name)
		{
			this.application = application;
			Name = name;
			Path = string.Empty;
			StartDate = Calendar.NextStart(DateTime.Today);
			StatusDate = "NA";
			ProjectSummaryTask = new Task(this, 0, name) { OutlineLevel = 0 };
			CurrentView = "Gantt Chart";
			CurrentTable = "Entry";
			CurrentFilter = "All Tasks";
			HoursPerDay = 8;
			HoursPerWeek = 40;
			DaysPerMonth = 20;
			DefaultWorkUnits = PjUnit.pjHour;
			DefaultDurationUnits = PjUnit.pjDay;
		}

		internal int NextUid()
		{
			return ++lastUid;
		}

		internal DateTime StartDate { get; set; }

		public string Name { get; set; }
		public string Path { get; set; }
		public string FullName { get { return System.IO.Path.Combine(Path, Name); } }
		public Task ProjectSummaryTask { get; private set; }
		public Tasks Tasks { get { return new Tasks(this, taskList); } }
		public Resources Resources { get { return new Resources(this); } }
		public IEnumerable Views { get { return views; } }
		public IEnumerable TaskTables { get { return tables; } }
		public IEnumerable TaskFilterList { get { return filters.Keys.ToList(); } }
		public string CurrentView { get; internal set; }
		public string CurrentTable { get; internal set; }
		public string CurrentFilter { get; internal set; }
		public object StatusDate { get; set; }
		public PjUnit DefaultWorkUnits { get; set; }
		public PjUnit DefaultDurationUnits { get; set; }
		public double HoursPerDay { get; set; }
		public double HoursPerWeek { get; set; }
		public double DaysPerMonth { get; set; }

		public object ProjectStart
		{
			get { return taskList.Count == 0 ? StartDate : ProjectSummaryTask.Start; }
			set { StartDate = Convert.ToDateTime(value); }
		}

		public object ProjectFinish { get { return taskList.Count == 0 ? StartDate : ProjectSummaryTask.Finish; } }

		public string GetServerProjectGuid()
		{
			return guid.ToString();
		}

		public void Activate()
		{
			application.ActiveProject = this;
		}

		/// <summary>The tasks the current filter keeps, in outline order.</summary>
		internal List<Task> VisibleTasks()
		{
			Func<Task, bool> filter = filters[CurrentFilter];
			return taskList.Where(filter).ToList();
		}
	}

	public class Tasks : IEnumerable
	{
		readonly Project project;
		readonly List<Task> list;

		internal Tasks(Project project, List<Task> list)
		{
			this.project = project;
			this.list = list;
		}

		public int Count { get { return list.Count; } }

		public Task this[object index] { get { return list[Convert.ToInt32(index) - 1]; } }

		/// <summary>Adds a task before the given ID (at the end without one), on the outline level of the task above it.</summary>
		public Task Add(object Name = null, object Before = null)
		{
			int at = Before == null ? list.Count : Math.Min(Convert.ToInt32(Before) - 1, list.Count);
			var task = new Task(project, project.NextUid(), Name as string ?? string.Empty);
			if (at > 0)
				task.OutlineLevel = list[at - 1].OutlineLevel;
			list.Insert(at, task);
			return task;
		}

		public IEnumerator GetEnumerator()
		{
			return list.ToList().GetEnumerator();
		}
	}

	public class View
	{
		internal View(string name, PjItemType type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; private set; }
		public PjItemType Type { get; private set; }
	}

	public class Table
	{
		internal Table(string name, params PjField[] fields)
		{
			Name = name;
			TableFields = new TableFields();
			foreach (PjField f in fields)
				TableFields.Add(f);
		}

		public string Name { get; private set; }
		public TableFields TableFields { get; private set; }
	}

	public class TableFields : IEnumerable
	{
		internal readonly List<TableField> list = new List<TableField>();

		/// <summary>
		/// AlignData, AlignTitle and WrapText are ignored in this stub, while Microsoft Project
		/// applies them to the column.
		/// </summary>
		public TableField Add(PjField FieldName, PjAlignment AlignData = PjAlignment.pjRight, int Width = 10, string Title = "",
			PjAlignment AlignTitle = PjAlignment.pjCenter, int Before = -1, bool WrapText = true)
		{
			var field = new TableField { Field = FieldName, Title = Title, Width = Width };
			list.Insert(Before < 0 || Before > list.Count ? list.Count : Before, field);
			return field;
		}

		public int Count { get { return list.Count; } }

		public IEnumerator GetEnumerator()
		{
			return list.ToList().GetEnumerator();
		}
	}

	public class TableField
	{
		public PjField Field { get; internal set; }
		public string Title { get; internal set; }
		public int Width { get; internal set; }
	}

	/// <summary>Only the target of an alias in PlanBridge.</summary>
	public class Property
	{
	}
}
