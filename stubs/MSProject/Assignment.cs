// Stand-in for Microsoft Project's Assignment (with its Assignments collection and timescaled values): a resource
// on a task, its work (minutes; units for a material resource) kept per day. Properties named after
// PjAssignmentField constants (without "pjAssignment") are declared here because PlanBridge reaches them by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using TSD = Microsoft.Office.Interop.MSProject.PjAssignmentTimescaledData;

namespace Microsoft.Office.Interop.MSProject
{
	public class Assignment
	{
		internal readonly Task task;
		internal readonly Resource resource;
		internal readonly int uid;
		internal double work, units = 1;
		/// <summary>Planned work per day when it was entered by period; otherwise it is spread over the task.</summary>
		internal SortedDictionary<DateTime, double> plannedDays;
		internal readonly Dictionary<TSD, SortedDictionary<DateTime, double>> days = new Dictionary<TSD, SortedDictionary<DateTime, double>>
		{
			{ TSD.pjAssignmentTimescaledActualWork, new SortedDictionary<DateTime, double>() },
			{ TSD.pjAssignmentTimescaledOvertimeWork, new SortedDictionary<DateTime, double>() },
			{ TSD.pjAssignmentTimescaledActualOvertimeWork, new SortedDictionary<DateTime, double>() },
		};
		object finish;

		internal Assignment(Task task, Resource resource, int uid)
		{
			this.task = task;
			this.resource = resource;
			this.uid = uid;
			BaselineWork = 0.0;
			BaselineCost = 0.0;
			Units = units;
		}

		public int UniqueID { get { return uid; } }
		public Task Task { get { return task; } }
		public string TaskName { get { return task.Name; } }
		public Resource Resource { get { return resource; } }
		public string ResourceName { get { return resource.Name; } }
		public int ResourceUniqueID { get { return resource.UniqueID; } }
		public PjResourceTypes ResourceType { get { return resource.Type; } }
		public object Start { get { return task.Start; } }
		public object Finish { get { return finish ?? task.Finish; } set { finish = value; } }
		public object Units { get { return units; } set { units = Convert.ToDouble(value); if (material) work = units; } }
		public object Work { get { return work; } set { work = Convert.ToDouble(value); plannedDays = null; if (material) units = work; } }
		/// <summary>A material resource's work is its quantity: the units of the assignment.</summary>
		bool material { get { return resource.Type == PjResourceTypes.pjResourceTypeMaterial; } }
		public object ActualWork { get { return days[TSD.pjAssignmentTimescaledActualWork].Values.Sum(); } set { setActual(Convert.ToDouble(value)); } }
		public object OvertimeWork { get { return days[TSD.pjAssignmentTimescaledOvertimeWork].Values.Sum(); } }
		public object ActualOvertimeWork { get { return days[TSD.pjAssignmentTimescaledActualOvertimeWork].Values.Sum(); } }
		public object RemainingWork { get { return work - (double)ActualWork; } }
		public object BaselineWork { get; set; }
		public object BaselineCost { get; set; }
		public object Cost { get { return work * rate; } }
		public object ActualCost { get { return (double)ActualWork * rate; } }

		public object PercentWorkComplete
		{
			get { return work > 0 ? (short)Math.Round((double)ActualWork / work * 100) : (short)0; }
			set { setActual(work * Convert.ToDouble(value) / 100); }
		}

		/// <summary>Cost of one unit of work: the standard rate is per hour for work, per unit for material.</summary>
		double rate
		{
			get
			{
				double r = Convert.ToDouble(resource.StandardRate);
				return resource.Type == PjResourceTypes.pjResourceTypeWork ? r / 60 : r;
			}
		}

		public void Delete()
		{
			task.assignments.Remove(this);
		}

		/// <summary>Planned work per working day: entered values, or the work spread over the task's working time.</summary>
		internal SortedDictionary<DateTime, double> Planned()
		{
			if (plannedDays != null)
				return plannedDays;
			var result = new SortedDictionary<DateTime, double>();
			DateTime s = (DateTime)task.Start, f = (DateTime)task.Finish;
			double total = Calendar.WorkBetween(s, f);
			foreach (DateTime d in Calendar.Workdays(s, f))
			{
				double w = total > 0 ? Calendar.WorkBetween(s > d ? s : d, f < d.AddDays(1) ? f : d.AddDays(1)) / total : 1;
				if (w > 0)
					result[d] = work * w;
			}
			return result;
		}

		void setActual(double value)
		{
			var planned = Planned();
			double total = planned.Values.Sum();
			var actual = days[TSD.pjAssignmentTimescaledActualWork];
			actual.Clear();
			foreach (var p in planned)
				actual[p.Key] = total > 0 ? value * p.Value / total : value / planned.Count;
		}

		/// <summary>Values per day of one timescaled kind; cost kinds follow the work kinds.</summary>
		internal IDictionary<DateTime, double> Series(TSD type)
		{
			switch (type)
			{
				case TSD.pjAssignmentTimescaledWork:
					return Planned();
				case TSD.pjAssignmentTimescaledCost:
					return Planned().ToDictionary(p => p.Key, p => p.Value * rate);
				case TSD.pjAssignmentTimescaledActualCost:
					return days[TSD.pjAssignmentTimescaledActualWork].ToDictionary(p => p.Key, p => p.Value * rate);
				case TSD.pjAssignmentTimescaledBaselineWork:
				case TSD.pjAssignmentTimescaledBaselineCost:
					double baseline = Convert.ToDouble(type == TSD.pjAssignmentTimescaledBaselineWork ? BaselineWork : BaselineCost);
					return Planned().ToDictionary(p => p.Key, p => work > 0 ? p.Value * baseline / work : 0);
				default:
					return days[type];
			}
		}

		/// <summary>Writes a period's value, spread evenly over its working days.</summary>
		internal void SetPeriod(TSD type, DateTime from, DateTime to, double value)
		{
			IDictionary<DateTime, double> series;
			if (type == TSD.pjAssignmentTimescaledWork)
				series = plannedDays = Planned();
			else if (days.ContainsKey(type))
				series = days[type];
			else
				throw new COMException("The timescaled data is read-only.");
			var target = Calendar.Workdays(from, to);
			if (target.Count == 0)
				for (DateTime d = from.Date; d <= to.Date; d = d.AddDays(1))
					target.Add(d);
			foreach (DateTime d in series.Keys.Where(k => k >= from.Date && k <= to.Date).ToList())
				series.Remove(d);
			foreach (DateTime d in target)
				series[d] = value / target.Count;
			if (type == TSD.pjAssignmentTimescaledWork)
				work = plannedDays.Values.Sum();
		}

		public TimeScaleValues TimeScaleData(object StartDate, object EndDate, PjAssignmentTimescaledData Type = TSD.pjAssignmentTimescaledWork,
			PjTimescaleUnit TimescaleUnit = PjTimescaleUnit.pjTimescaleWeeks, int Count = 1)
		{
			var values = new List<TimeScaleValue>();
			DateTime start = Convert.ToDateTime(StartDate).Date, end = Convert.ToDateTime(EndDate).Date;
			for (DateTime p = Calendar.PeriodStart(start, TimescaleUnit); p <= end; p = Calendar.NextPeriod(p, TimescaleUnit))
			{
				DateTime next = Calendar.NextPeriod(p, TimescaleUnit).AddDays(-1);
				values.Add(new TimeScaleValue(this, Type, p < start ? start : p, next > end ? end : next));
			}
			return new TimeScaleValues(values);
		}
	}

	public class Assignments : IEnumerable
	{
		readonly Project project;
		readonly List<Assignment> list;
		readonly Task task;

		internal Assignments(Project project, List<Assignment> list, Task task)
		{
			this.project = project;
			this.list = list;
			this.task = task;
		}

		public int Count { get { return list.Count; } }

		/// <summary>Assigns the resource with the given ID to the task with the given ID; a second assignment of the same pair is refused.</summary>
		public Assignment Add(object TaskID = null, object ResourceID = null, object Units = null)
		{
			Task t = TaskID == null ? task : project.taskList[Convert.ToInt32(TaskID) - 1];
			Resource r = project.resourceList[Convert.ToInt32(ResourceID) - 1];
			if (t.assignments.Any(a => a.Resource == r))
				throw new COMException("The resource is already assigned to this task.");
			var assn = new Assignment(t, r, project.NextUid());
			if (Units != null)
				assn.Units = Units;
			t.assignments.Add(assn);
			return assn;
		}

		public IEnumerator GetEnumerator()
		{
			return list.ToList().GetEnumerator();
		}
	}

	public class TimeScaleValues : IEnumerable
	{
		readonly List<TimeScaleValue> values;

		internal TimeScaleValues(List<TimeScaleValue> values)
		{
			this.values = values;
		}

		public int Count { get { return values.Count; } }

		public IEnumerator GetEnumerator()
		{
			return values.GetEnumerator();
		}
	}

	/// <summary>One period of timescaled data: the sum of its days, or "" when no day holds a value.</summary>
	public class TimeScaleValue
	{
		readonly Assignment assn;
		readonly TSD type;

		internal TimeScaleValue(Assignment assn, TSD type, DateTime from, DateTime to)
		{
			this.assn = assn;
			this.type = type;
			StartDate = from;
			EndDate = to;
		}

		public DateTime StartDate { get; private set; }
		public DateTime EndDate { get; private set; }

		public object Value
		{
			get
			{
				var inPeriod = assn.Series(type).Where(p => p.Key >= StartDate && p.Key <= EndDate).ToList();
				return inPeriod.Count == 0 ? (object)string.Empty : inPeriod.Sum(p => p.Value);
			}
			set { assn.SetPeriod(type, StartDate, EndDate, Convert.ToDouble(value)); }
		}
	}
}
