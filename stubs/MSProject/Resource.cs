// Stand-in for Microsoft Project's Resource (and its Resources collection and Availability): a resource of the
// in-memory project. Properties named after PjField constants (without "pjResource") are declared here because
// PlanBridge reaches them by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
	public class Resource
	{
		internal readonly Project project;
		internal readonly int uid;
		internal readonly Dictionary<int, string> fields = new Dictionary<int, string>();
		internal readonly List<Availability> availabilities = new List<Availability> { new Availability() };

		internal Resource(Project project, int uid, string name)
		{
			this.project = project;
			this.uid = uid;
			Name = name;
			Guid = System.Guid.NewGuid().ToString();
			StandardRate = 0.0;
			MaxUnits = 1.0;
			EMailAddress = string.Empty;
			Code = Group = string.Empty;
			// As in Project, a new resource's initials are the first letter of its name.
			Initials = name.Length > 0 ? name.Substring(0, 1) : string.Empty;
		}

		public int UniqueID { get { return uid; } }
		public int ID { get { return project.resourceList.IndexOf(this) + 1; } }
		public string Name { get; set; }
		public string Initials { get; set; }
		public string Code { get; set; }
		public string Group { get; set; }
		public PjResourceTypes Type { get; set; }
		public string Guid { get; internal set; }
		public string EMailAddress { get; set; }
		public string MaterialLabel { get; set; }
		public object StandardRate { get; set; }
		public object MaxUnits { get; set; }
		public IEnumerable Availabilities { get { return availabilities; } }

		public Assignments Assignments
		{
			get { return new Assignments(project, project.taskList.SelectMany(t => t.assignments).Where(a => a.Resource == this).ToList(), null); }
		}

		public object Work { get { return project.taskList.SelectMany(t => t.assignments).Where(a => a.Resource == this).Sum(a => a.work); } }
		public object Cost { get { return project.taskList.SelectMany(t => t.assignments).Where(a => a.Resource == this).Sum(a => (double)a.Cost); } }

		public string GetField(PjField field)
		{
			return FieldText.Get(this, "pjResource", (int)field, fields);
		}

		public void SetField(PjField field, string value)
		{
			FieldText.Set(this, "pjResource", (int)field, value, fields);
		}
	}

	public class Resources : IEnumerable
	{
		readonly Project project;

		internal Resources(Project project)
		{
			this.project = project;
		}

		public int Count { get { return project.resourceList.Count; } }

		/// <summary>
		/// Before is ignored and the resource is always appended, so its ID is the new count;
		/// Project inserts it before the given position.
		/// </summary>
		public Resource Add(object Name = null, object Before = null)
		{
			var res = new Resource(project, project.NextUid(), Name as string ?? string.Empty);
			project.resourceList.Add(res);
			return res;
		}

		public IEnumerator GetEnumerator()
		{
			return project.resourceList.ToList().GetEnumerator();
		}
	}

	/// <summary>A resource's availability row: by default 100 % at any time.</summary>
	public class Availability
	{
		public object AvailableFrom { get; set; } = new DateTime(1984, 1, 1);
		public object AvailableTo { get; set; } = new DateTime(2049, 12, 31);
		public double AvailableUnit { get; set; } = 100;
	}
}
