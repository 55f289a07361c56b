// Stand-in for Microsoft Project's files: this stand-in keeps a project in its own plain XML format
// (README.md, "The project file") and opens and saves it for the host program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.MSProject
{
	public partial class Application
	{
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		static string text(object value)
		{
			return value is DateTime ? ((DateTime)value).ToString("s", inv) : Convert.ToString(value, inv);
		}

		static XElement fields(string name, Dictionary<int, string> values)
		{
			var e = new XElement(name);
			foreach (var f in values)
				e.Add(new XElement("Field", new XAttribute("Id", f.Key), new XAttribute("Value", f.Value)));
			return e;
		}

		/// <summary>
		/// Always writes this stub's own XML, whatever the extension of the name, and takes only
		/// Name. Microsoft Project's FileSaveAs also takes a format and other arguments and writes
		/// .mpp by default.
		/// </summary>
		public bool FileSaveAs(string Name)
		{
			Project p = ActiveProject;
			var root = new XElement("Project", new XAttribute("Guid", p.guid), new XAttribute("Start", text(p.StartDate)),
				new XAttribute("StatusDate", text(p.StatusDate)), new XAttribute("LastUid", p.lastUid));
			foreach (var c in p.customFieldNames)
				root.Add(new XElement("CustomFieldName", new XAttribute("Id", c.Key), new XAttribute("Name", c.Value)));
			foreach (Table t in p.tables)
				root.Add(new XElement("Table", new XAttribute("Name", t.Name), t.TableFields.list.Select(f => new XElement("Column", new XAttribute("Id", (int)f.Field)))));
			foreach (Resource r in p.resourceList)
			{
				var re = fields("Resource", r.fields);
				re.Add(new XAttribute("UID", r.uid), new XAttribute("Name", r.Name),
					new XAttribute("Type", r.Type), new XAttribute("Rate", text(r.StandardRate)),
					r.Initials == null ? null : new XAttribute("Initials", r.Initials), r.Code == null ? null : new XAttribute("Code", r.Code),
					r.Group == null ? null : new XAttribute("Group", r.Group), r.EMailAddress == null ? null : new XAttribute("Email", r.EMailAddress),
					r.MaterialLabel == null ? null : new XAttribute("Label", r.MaterialLabel));
				root.Add(re);
			}
			foreach (Task t in p.taskList)
			{
				var e = fields("Task", t.fields);
				e.Add(new XAttribute("UID", t.uid), new XAttribute("Name", t.Name), new XAttribute("Level", t.OutlineLevel),
					new XAttribute("FixedCost", text(t.fixedCost)), new XAttribute("Type", t.Type), new XAttribute("Percent", t.pctComplete),
					new XAttribute("Work", text(t.ownWork)), new XAttribute("ActualWork", text(t.ownActualWork)),
					t.start == null ? null : new XAttribute("Start", text(t.start.Value)),
					t.duration == null ? null : new XAttribute("Duration", t.duration.Value),
					t.Duration1 == null ? null : new XAttribute("Duration1", text(t.Duration1)),
					t.predecessors.Select(pr => new XElement("Predecessor", new XAttribute("UID", pr.uid))));
				foreach (Assignment a in t.assignments)
				{
					var ae = new XElement("Assignment", new XAttribute("UID", a.uid), new XAttribute("Resource", a.resource.uid),
						new XAttribute("Units", text(a.units)), new XAttribute("Work", text(a.work)),
						new XAttribute("BaselineWork", text(a.BaselineWork)), new XAttribute("BaselineCost", text(a.BaselineCost)));
					var series = a.days.ToList();
					if (a.plannedDays != null)
						series.Add(new KeyValuePair<PjAssignmentTimescaledData, SortedDictionary<DateTime, double>>(PjAssignmentTimescaledData.pjAssignmentTimescaledWork, a.plannedDays));
					foreach (var s in series)
						foreach (var d in s.Value)
							ae.Add(new XElement("Day", new XAttribute("Type", (int)s.Key), new XAttribute("Date", text(d.Key)), new XAttribute("Value", text(d.Value))));
					e.Add(ae);
				}
				root.Add(e);
			}
			root.Save(Name);
			p.Name = System.IO.Path.GetFileName(Name);
			p.Path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Name));
			return true;
		}

		/// <summary>
		/// Reads only the XML that FileSaveAs writes. An .mpp file, which Microsoft Project itself
		/// opens, makes XElement.Load throw here.
		/// </summary>
		public bool FileOpen(string Name)
		{
			XElement root = XElement.Load(Name);
			Project p = FileNew();
			p.Name = System.IO.Path.GetFileName(Name);
			p.Path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Name));
			p.guid = new Guid((string)root.Attribute("Guid"));
			p.StartDate = (DateTime)root.Attribute("Start");
			string status = (string)root.Attribute("StatusDate");
			p.StatusDate = status == "NA" ? (object)status : DateTime.Parse(status, inv);
			p.lastUid = (int)root.Attribute("LastUid");
			foreach (XElement c in root.Elements("CustomFieldName"))
				p.customFieldNames[(int)c.Attribute("Id")] = (string)c.Attribute("Name");
			foreach (XElement te in root.Elements("Table"))
			{
				Table table = p.tables.FirstOrDefault(t => t.Name == (string)te.Attribute("Name"));
				if (table == null)
					p.tables.Add(table = new Table((string)te.Attribute("Name")));
				table.TableFields.list.Clear();
				foreach (XElement c in te.Elements("Column"))
					table.TableFields.Add((PjField)(int)c.Attribute("Id"));
			}
			foreach (XElement re in root.Elements("Resource"))
			{
				var r = new Resource(p, (int)re.Attribute("UID"), (string)re.Attribute("Name"))
				{
					Type = (PjResourceTypes)Enum.Parse(typeof(PjResourceTypes), (string)re.Attribute("Type")),
					StandardRate = (double)re.Attribute("Rate"), Initials = (string)re.Attribute("Initials") ?? "", Code = (string)re.Attribute("Code") ?? "",
					Group = (string)re.Attribute("Group") ?? "", EMailAddress = (string)re.Attribute("Email") ?? "", MaterialLabel = (string)re.Attribute("Label") ?? "",
				};
				readFields(re, r.fields);
				p.resourceList.Add(r);
			}
			foreach (XElement te in root.Elements("Task"))
			{
				var t = new Task(p, (int)te.Attribute("UID"), (string)te.Attribute("Name"))
				{
					OutlineLevel = (short)(int)te.Attribute("Level"),
					Type = (PjTaskFixedType)Enum.Parse(typeof(PjTaskFixedType), (string)te.Attribute("Type")),
					fixedCost = (double)te.Attribute("FixedCost"), pctComplete = (short)(int)te.Attribute("Percent"),
					ownWork = (double)te.Attribute("Work"), ownActualWork = (double)te.Attribute("ActualWork"),
					start = (DateTime?)te.Attribute("Start"), duration = (int?)te.Attribute("Duration"),
				};
				if (te.Attribute("Duration1") != null)
					t.Duration1 = (int)te.Attribute("Duration1");
				readFields(te, t.fields);
				foreach (XElement pe in te.Elements("Predecessor"))
					t.predecessors.Add(p.taskList.First(x => x.uid == (int)pe.Attribute("UID")));
				foreach (XElement ae in te.Elements("Assignment"))
				{
					var a = new Assignment(t, p.resourceList.First(r => r.uid == (int)ae.Attribute("Resource")), (int)ae.Attribute("UID"))
					{
						units = (double)ae.Attribute("Units"), work = (double)ae.Attribute("Work"),
						BaselineWork = (double)ae.Attribute("BaselineWork"), BaselineCost = (double)ae.Attribute("BaselineCost"),
					};
					foreach (XElement de in ae.Elements("Day"))
					{
						var type = (PjAssignmentTimescaledData)(int)de.Attribute("Type");
						if (type == PjAssignmentTimescaledData.pjAssignmentTimescaledWork && a.plannedDays == null)
							a.plannedDays = new SortedDictionary<DateTime, double>();
						var series = type == PjAssignmentTimescaledData.pjAssignmentTimescaledWork ? a.plannedDays : a.days[type];
						series[(DateTime)de.Attribute("Date")] = (double)de.Attribute("Value");
					}
					t.assignments.Add(a);
				}
				p.taskList.Add(t);
			}
			return true;
		}

		static void readFields(XElement e, Dictionary<int, string> values)
		{
			foreach (XElement f in e.Elements("Field"))
				values[(int)f.Attribute("Id")] = (string)f.Attribute("Value");
		}
	}
}
