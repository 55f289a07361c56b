// Stand-in for Microsoft Project's Task: a task of the in-memory project. Properties named after PjField
// constants (without "pjTask") are declared here because PlanBridge reaches them by reflection; every other
// field lives in a text table reached through GetField/SetField.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
	public class Task
	{
		internal readonly Project project;
		internal readonly int uid;
		internal DateTime? start;
		internal int? duration;
		internal double fixedCost, ownWork, ownActualWork, baselineWork, baselineCost;
		internal short pctComplete;
		internal readonly List<Assignment> assignments = new List<Assignment>();
		internal readonly List<Task> predecessors = new List<Task>();
		internal readonly Dictionary<int, string> fields = new Dictionary<int, string>();

		internal Task(Project project, int uid, string name)
		{
			this.project = project;
			this.uid = uid;
			Name = name;
			OutlineLevel = 1;
		}

		public int UniqueID { get { return uid; } }
		public int ID { get { return uid == 0 ? 0 : project.taskList.IndexOf(this) + 1; } }
		public string Name { get; set; }
		public short OutlineLevel { get; set; }
		public PjTaskFixedType Type { get; set; }
		public bool Manual { get; set; }
		public bool EffortDriven { get; set; }
		public PjConstraint ConstraintType { get; set; }
		public string Notes { get; set; }
		public Assignments Assignments { get { return new Assignments(project, assignments, this); } }

		/// <summary>The tasks below this one with a deeper outline level; the project summary task holds all.</summary>
		internal List<Task> Children
		{
			get
			{
				var list = project.taskList;
				int i = uid == 0 ? 0 : list.IndexOf(this) + 1;
				var children = new List<Task>();
				for (; i < list.Count && (uid == 0 || list[i].OutlineLevel > OutlineLevel); i++)
					if (list[i].OutlineParent == this)
						children.Add(list[i]);
				return children;
			}
		}

		public bool Summary { get { return uid == 0 || Children.Count > 0; } }

		public Task OutlineParent
		{
			get
			{
				if (uid == 0)
					return null;
				var list = project.taskList;
				for (int i = list.IndexOf(this) - 1; i >= 0; i--)
					if (list[i].OutlineLevel < OutlineLevel)
						return list[i];
				return project.ProjectSummaryTask;
			}
		}

		public object Start
		{
			get
			{
				if (Summary)
					return Children.Count == 0 ? project.StartDate : Children.Min(t => (DateTime)t.Start);
				DateTime s = start ?? project.StartDate;
				foreach (Task p in predecessors)
					if ((DateTime)p.Finish > s)
						s = (DateTime)p.Finish;
				return Calendar.NextStart(s);
			}
			set { start = Convert.ToDateTime(value); }
		}

		public object Finish
		{
			get
			{
				if (Summary && Children.Count > 0)
					return Children.Max(t => (DateTime)t.Finish);
				return Calendar.AddWork((DateTime)Start, (int)Duration);
			}
			set { duration = (int)Calendar.WorkBetween((DateTime)Start, Convert.ToDateTime(value)); }
		}

		/// <summary>Minutes; a task with work assignments lasts as long as its longest one.</summary>
		public object Duration
		{
			get
			{
				if (Summary && Children.Count > 0)
					return (int)Calendar.WorkBetween((DateTime)Start, (DateTime)Finish);
				if (duration.HasValue)
					return duration.Value;
				var work = assignments.Where(a => a.Resource.Type == PjResourceTypes.pjResourceTypeWork && a.units > 0);
				return work.Any() ? (int)Math.Ceiling(work.Max(a => a.work / a.units)) : Calendar.MinutesPerDay;
			}
			set { duration = Convert.ToInt32(value); }
		}

		public object Duration1 { get; set; }

		public object Work
		{
			get { return Summary ? Children.Sum(t => (double)t.Work) : assignments.Count > 0 ? workSum(a => a.work) : ownWork; }
			set { spread(Convert.ToDouble(value), (a, v) => a.Work = v, v => ownWork = v); }
		}

		public object ActualWork
		{
			get { return Summary ? Children.Sum(t => (double)t.ActualWork) : assignments.Count > 0 ? workSum(a => (double)a.ActualWork) : ownActualWork; }
			set { spread(Convert.ToDouble(value), (a, v) => a.ActualWork = v, v => ownActualWork = v); }
		}

		public object RemainingWork { get { return (double)Work - (double)ActualWork; } }
		public object ActualOvertimeWork { get { return Summary ? Children.Sum(t => (double)t.ActualOvertimeWork) : workSum(a => (double)a.ActualOvertimeWork); } }

		public object BaselineWork
		{
			get { return Summary ? Children.Sum(t => (double)t.BaselineWork) : assignments.Count > 0 ? workSum(a => (double)a.BaselineWork) : baselineWork; }
			set { baselineWork = Convert.ToDouble(value); }
		}

		public object Cost
		{
			get { return fixedCost + (Summary ? Children.Sum(t => (double)t.Cost) : assignments.Sum(a => (double)a.Cost)); }
			set { fixedCost = Convert.ToDouble(value) - ((double)Cost - fixedCost); }
		}

		public object ActualCost { get { return Summary ? Children.Sum(t => (double)t.ActualCost) : assignments.Sum(a => (double)a.ActualCost); } }

		public object BaselineCost
		{
			get { return Summary ? Children.Sum(t => (double)t.BaselineCost) : baselineCost + assignments.Sum(a => (double)a.BaselineCost); }
			set { baselineCost = Convert.ToDouble(value); }
		}

		public object PercentWorkComplete
		{
			get { double w = (double)Work; return w > 0 ? (short)Math.Round((double)ActualWork / w * 100) : pctComplete; }
			set { pctComplete = Convert.ToInt16(value); if ((double)Work > 0) ActualWork = (double)Work * pctComplete / 100; }
		}

		/// <summary>
		/// In this stub PercentComplete is the same value as PercentWorkComplete. In Project,
		/// PercentComplete is measured on duration and is kept apart from the work-based figure.
		/// </summary>
		public object PercentComplete { get { return PercentWorkComplete; } set { PercentWorkComplete = value; } }

		public string ResourceNames
		{
			get { return string.Join(project.application.ListSeparator, assignments.Select(a => a.Resource.Name)); }
		}

		public string GetField(PjField field)
		{
			return FieldText.Get(this, "pjTask", (int)field, fields);
		}

		public void SetField(PjField field, string value)
		{
			FieldText.Set(this, "pjTask", (int)field, value, fields);
		}

		/// <summary>
		/// The link type and lag are ignored, so every predecessor acts as finish-to-start with no
		/// lag. Start then waits only for the latest predecessor's finish, whereas Project applies
		/// the given type and lag.
		/// </summary>
		public void LinkPredecessors(object tasks, PjTaskLinkType link = PjTaskLinkType.pjFinishToStart, object lag = null)
		{
			if (tasks is Task t)
				predecessors.Add(t);
			else
				foreach (Task p in (Tasks)tasks)
					predecessors.Add(p);
		}

		private double workSum(Func<Assignment, double> f)
		{
			return assignments.Where(a => a.Resource.Type == PjResourceTypes.pjResourceTypeWork).Sum(f);
		}

		/// <summary>A task value is shared out over the work assignments in proportion to their work.</summary>
		private void spread(double value, Action<Assignment, double> set, Action<double> own)
		{
			var work = assignments.Where(a => a.Resource.Type == PjResourceTypes.pjResourceTypeWork).ToList();
			if (work.Count == 0) { own(value); return; }
			double total = work.Sum(a => a.work);
			foreach (Assignment a in work)
				set(a, total > 0 ? value * a.work / total : value / work.Count);
		}
	}
}
