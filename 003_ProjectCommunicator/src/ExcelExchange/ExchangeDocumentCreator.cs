/*
 * Builds exchange documents from a Microsoft Project project according to an exchange schema, one
 * document per recipient group. Create disables application state and activates the project. It
 * then asks getGroupsOfTasks for recipient groups, which may apply the schema's filter through the
 * user interface and group tasks by work resource or by a curator field. For each non-empty group,
 * fillTasksRelatedData writes task rows, field values, assignments and timescaled values, and
 * fillResourceRelatedData writes resource rows. Timescaled periods come from splitPeriod and are
 * shared by each task's Gantt periods and each assignment's reported and requested values.
 */
using Microsoft.Office.Interop.MSProject;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using ProjectCommunicator.ExcelExchange.Schema;
using ProjectCommunicator.ExcelExchange.Document;

using Galnevik.MSProjectHelper;
using ProjectCommunicator.Licensing;

namespace ProjectCommunicator.ExcelExchange
{
	public class ExchangeDocumentCreator : ExchangeDocumentManager
	{
		#region Constants

		#endregion Constants

		#region Nested Classes Declaration

		/// <summary>
		/// Wraps the COM error raised when the schema's filter cannot be applied; the message names
		/// the filter, while DefaultMsg holds separate, longer text for the user.
		/// </summary>
		internal class FilteringException : Exception
		{
			internal const string DefaultMsg = "Exchange document generation failed. Unable to apply filter specified in the scheme settings. Please disable the split view of Gantt chart.";

			public FilteringException(string filterName, Exception innerException)
				: base("Unable to apply filter: " + filterName, innerException)
			{ }
		}

		#endregion Nested Classes Declaration

		#region Constructors and Destructors

		public ExchangeDocumentCreator(Application app, Project project, ExchangeSchema schema)
			: base(app, project, schema)
		{ }

		#endregion Constructors and Destructors

		#region Methods

		/// <summary>
		/// Returns the documents in the order the groups were produced, skipping empty groups. The
		/// task quantity check runs before state is disabled, so if it throws there is nothing to
		/// revert.
		/// </summary>
		public List<ExchangeDocument> Create()
		{
			List<ExchangeDocument> exchangeDocs = new List<ExchangeDocument>();

            Policy.CheckTaskQty(project);

			// Application state is disabled, including the split view, while views, filters and
			// selections are switched, and it is reverted once all documents are built or building fails.
			AppStateManager.Disable(true, true /*incud.splitview*/, false);
			try
			{
				// View, filter and selection calls made later through app act on the active
				// project, so the target project must be active first.
				if (app.ActiveProject != project)
				{
					project.Activate();
				}

				foreach (var group in getGroupsOfTasks())
				{
					if (group.Tasks.Count() == 0)
						continue;

					ExchangeDocument doc = new ExchangeDocument();
					doc.Recipient = group.GroupedBy;
					doc.ProjectName = project.Name;
					doc.SchemaName = schema.Name;
					doc.ReporterInstruction = schema.ReporterInstruction;

					exchangeDocs.Add(doc);

					//Tasks and assignments data
					fillTasksRelatedData(doc, group.Tasks);

					//Resources data
					fillResourceRelatedData(doc);
				}
			}
			finally
			{
				AppStateManager.RevertLast();
			}

			return exchangeDocs;
		}

		/// <summary>
		/// Adds the task after first adding its outline parents, so a summary is inserted before
		/// its descendants. For example, a level 3 task adds its level 1 ancestor, then its level 2
		/// parent, then itself; a later sibling finds its parent already present and stops there.
		/// </summary>
		private void addTaskAndAncestors(Dictionary<int, Task> tasks, Task task)
		{
			// ID 0 is the project summary task; it ends the recursion and is never added, so a
			// top-level task's parent call returns at once.
			if (task.ID == 0)
				return;

			// When summaries are hidden, only the task itself goes in, with no ancestors.
			if (schema.TaskDistribution.HideSummary == false)
			{
				if (!tasks.ContainsKey(task.OutlineParent.UniqueID))
				{
					addTaskAndAncestors(tasks, task.OutlineParent);
				}
			}

			tasks.Add(task.UniqueID, task);
		}

		/// <summary>
		/// Pairs a set of tasks with the recipient they are sent to; GroupedBy stays null when the
		/// schema has no distribution.
		/// </summary>
		private class GroupOfTasks
		{
			public GroupOfTasks(IEnumerable<Task> tasks)
			{
				Tasks = tasks;
			}

			public DocRecipientInfo GroupedBy { get; set; }
			public IEnumerable<Task> Tasks { get; set; }
		}

		/// <summary>
		/// Produces the groups in three steps: all non-null project tasks, narrowed by the schema
		/// filter if one is set, then split by the distribution type. With no distribution there is
		/// a single group with no recipient. An unhandled distribution type yields no groups, so
		/// Create returns an empty list.
		/// </summary>
		private List<GroupOfTasks> getGroupsOfTasks()
		{
			List<GroupOfTasks> groups = new List<GroupOfTasks>();
			List<Task> tasks = new List<Task>();

			if (project.Tasks != null)
			{
				tasks.AddRange(project.Tasks.Cast<Task>().Where(t => t != null));
			}

			//Filter Tasks
			if (schema.TaskFilter != null)
			{
				string currentViewName = project.CurrentView;
				// The filter is applied in a task sheet so that the selection made below holds
				// exactly the tasks that pass it.
				app.ViewApplyEx(Type.Missing, Type.Missing, Type.Missing, Type.Missing, PjViewType.pjTaskSheet);

				string currentFilterName = project.CurrentFilter;
				// The comparison ignores case, so a filter that is already active is neither
				// reapplied nor later reset.
				bool needFilterChange = currentFilterName.Equals(schema.TaskFilter.Name, StringComparison.InvariantCultureIgnoreCase) == false;

				if (needFilterChange)
				{
					try
					{
						app.FilterApply(schema.TaskFilter.Name, Type.Missing, Type.Missing, Type.Missing);
					}
					catch (COMException ex)
					{
						// Create restores the disabled settings when this throws.
						throw new ExchangeDocumentCreator.FilteringException(schema.TaskFilter.Name, ex);
					}
				}

				// Expands collapsed summaries first; otherwise their hidden subtasks would be left
				// out of the selection.
				app.OutlineShowAllTasks();
				app.SelectAll();

				tasks.Clear();

				if (app.ActiveSelection.Tasks != null)
				{
					tasks.AddRange(app.ActiveSelection.Tasks.Cast<Task>().Where(t => t != null));
				}

				// The previous filter is put back before the previous view, undoing the two
				// changes in reverse order.
				if (needFilterChange)
				{
					app.FilterApply(currentFilterName, Type.Missing, Type.Missing, Type.Missing);
				}

				app.ViewApply(currentViewName, Type.Missing, Type.Missing);
			}
			
			if (schema.TaskDistribution != null)
			{
				RecipientSettings[] distrList = schema.TaskDistribution.DistributionList;
				switch (schema.TaskDistribution.Type)
				{
					case TaskDistributionTypes.WorkResource:
						// Without a distribution list, every work resource with at least one
						// assignment gets a group. With a list, resources whose names match an
						// entry ignoring case are used, whatever their type.
						IEnumerable<Resource> resources = project.Resources.Cast<Resource>().Where(r => r != null);
						
						if (distrList == null)
						{
							resources =
								resources.Where(r => r.Assignments.Count > 0 && r.Type == PjResourceTypes.pjResourceTypeWork);
						}
						else
						{
							resources = resources
								.Where(r => distrList.Any(rt => rt.Name.ToUpper() == r.Name.ToUpper()));
						}

						foreach (var res in resources)
						{
							// Only tasks from the possibly filtered list count, matched by
							// resource Guid; ancestors are then added so each document keeps its
							// outline.
							var resourcedTasks = tasks
								.Where(t => t.Assignments.Cast<Assignment>().Any(a => a.Resource.Guid == res.Guid));

							var resourcedTasksWithSummaries = new Dictionary<int, Task>();

							foreach (var task in resourcedTasks)
							{
								addTaskAndAncestors(resourcedTasksWithSummaries, task);
							}

							groups.Add(new GroupOfTasks(resourcedTasksWithSummaries.Values.ToList()) { GroupedBy = new DocRecipientResource(res.Name, res.EMailAddress) });
						}

						break;
					case TaskDistributionTypes.Curator:
						var curatoredTasks = new Dictionary<string, Dictionary<int, Task>>();

						foreach (var task in tasks)
						{
							if (task == null)
								continue;

							// The curator field's text is the grouping key; tasks with a blank
							// value are dropped. A list entry must match this text exactly, with
							// case counted.
							var curatorEmail = task.GetField(schema.TaskDistribution.CuratorField);

							if (curatorEmail.Trim() == string.Empty)
								continue;

							if (distrList != null)
							{
								if (distrList.Where(rt => rt.Name == curatorEmail).Count() <= 0)
								{
									continue;
								}
							}

							Dictionary<int, Task> theCuratorTasks;

							// Tasks sharing a curator value share one dictionary, so a summary
							// common to several of that curator's tasks is added once.
							if (curatoredTasks.ContainsKey(curatorEmail))
							{
								theCuratorTasks = curatoredTasks[curatorEmail];
							}
							else
							{
								theCuratorTasks = new Dictionary<int, Task>();
								curatoredTasks.Add(curatorEmail, theCuratorTasks);
							}

							addTaskAndAncestors(theCuratorTasks, task);
						}

						foreach (var cTasks in curatoredTasks)
						{
							groups.Add(new GroupOfTasks(cTasks.Value.Values.ToList()) { GroupedBy = new DocRecipientCurator(cTasks.Key) });
						}

						break;
					default:
						break;
				}
			}
			else
			{
				groups.Add(new GroupOfTasks(tasks));
			}

			return groups;
		}

		/// <summary>
		/// Resource data is produced only when the schema allows new assignments or new resources.
		/// </summary>
		private void fillResourceRelatedData(ExchangeDocument doc)
		{
			if (schema.NewAssignments == null && schema.NewResources == null)
			{
				return;
			}
			
			IEnumerable<Resource> resources;

			// With a search condition, only resources matching it are listed. Otherwise every
			// non-null project resource is listed.
			if (schema.AssignmentsData != null && schema.AssignmentsData.SearchCondition != null)
			{
				var foundResources = new List<Resource>();
				
				var searchCondition = schema.AssignmentsData.SearchCondition;

				foreach (Resource r in project.Resources)
				{
					if (r == null)
						continue;

					// && binds tighter than ||, so this reads as matching a name list or matching
					// a group list. The exact type checks mean a subclass of either condition
					// matches nothing.
					if (searchCondition.GetType() == typeof(ResourceNamesCase) &&
							((ResourceNamesCase)searchCondition).Names.Contains(r.Name) ||
							searchCondition.GetType() == typeof(ResourceGroupsCase) &&
							((ResourceGroupsCase)searchCondition).GroupNames.Contains(r.Group))
					{
						foundResources.Add(r);
					}
				}

				resources = foundResources;
			}
			else
			{
				resources =
					project.Resources.Cast<Resource>().Where(r => r != null);
			}

			doc.ResourceData = new ResourceDataInfo();

			// Each resource row carries exactly these three fields, and all of them are importable
			// or not together, according to AllowResFieldsImport.
			var availableFields = new[] {
				PjField.pjResourceName, 
				PjField.pjResourceInitials,
				PjField.pjResourceEmailAddress };

			var existingResourceFields = availableFields.Select(f =>
				new { Name = f.GetFieldName(), Const = f });

			doc.ResourceData.FieldsArea.AddRange(
				existingResourceFields.Select(f =>
					new FieldAreaInfo(f.Name, f.Const, schema.AllowResFieldsImport)));

			foreach (var srcRes in resources)
			{
				// Rows are keyed by UniqueID, which stays stable when tasks or resources are
				// reordered.
				ResourceInfo resource =
					new ResourceInfo() { Name = srcRes.Name, ID = srcRes.UniqueID };

				resource.Fields.AddRange(
					existingResourceFields.Select(f =>
						new FieldInfo(f.Name,
								srcRes.GetFieldValue(f.Const), f.Const, schema.AllowResFieldsImport)));

				doc.ResourceData.Resources.Add(resource);
			}

			if (schema.NewResources != null)
			{
				doc.ResourceData.NewResources =
					new NewResourcesInfo() { Capacity = schema.NewResources.Capacity };
			}
		}

		/// <summary>
		/// Writes the field header from the schema, then one row per exported task. Each row holds
		/// its field values, filtered assignments, Gantt periods, timescaled values and capacity
		/// settings.
		/// </summary>
		private void fillTasksRelatedData(ExchangeDocument doc, IEnumerable<Task> exportedTasks)
		{
			if (schema.Fields != null)
				foreach (var field in schema.Fields)
				{
					doc.FieldsArea.Add(new FieldAreaInfo(field.Alias, field.Type, !field.ReadOnly));
				}

			List<TimePeriod> subPeriods = new List<TimePeriod>();

			if (schema.AssignmentsData != null)
			{
				var tsd = schema.AssignmentsData.TimescaledData;

				if (tsd != null)
				{
					DateTime intervalStart, intervalFinish;

					// The reporting interval is either the custom start and finish or the whole
					// project span. Any other duration type makes the schema invalid.
					if (tsd.Duration.GetType() == typeof(CustomDuration))
					{
						CustomDuration cd = (CustomDuration)tsd.Duration;
						intervalStart = cd.Start;
						intervalFinish = cd.Finish;
					}
					else if (tsd.Duration.GetType() == typeof(EntireProjectDuration))
					{
						intervalStart = (DateTime)project.ProjectStart;
						intervalFinish = (DateTime)project.ProjectFinish;
					}
					else
					{
						throw new InvalidSchemaSettingsException();
					}

					// Periods are computed once per document and reused for every task and
					// assignment below.
					subPeriods = splitPeriod(intervalStart, intervalFinish, tsd.Dimension);
					var tsdAreaInfo = new TSDAreaInfo()
						{
							SubPeriods = subPeriods,
							PeriodDimension = tsd.Dimension,
						};

					if (tsd.ResourceData.ReportedData != null)
					{
						tsdAreaInfo.ReportedDataType =
							tsd.ResourceData.ReportedData.Type;
						tsdAreaInfo.ReportedDataTitle =
							tsd.ResourceData.ReportedData.Type.GetFieldName();
					}

					if (tsd.ResourceData.RequestedData != null)
					{
						tsdAreaInfo.RequestedDataType =
							tsd.ResourceData.RequestedData.Type;
						tsdAreaInfo.RequestedDataTitle =
							tsd.ResourceData.RequestedData.Type.GetFieldName();
						tsdAreaInfo.ShowDeviation =
							tsd.ResourceData.ShowDeviation;
					}

					doc.TimescaledArea = tsdAreaInfo;
				}
			}

			foreach (Task task in exportedTasks)
			{
				TaskInfo ti = new TaskInfo(task.UniqueID, task.Name, task.OutlineLevel, task.Summary);
				doc.Tasks.Add(ti);

				if (schema.Fields != null)
				{
					foreach (var field in schema.Fields)
					{
						ti.Fields.Add(createFieldInfo(task, field));
					}
				}

				if (schema.AssignmentsData != null)
				{
					var assignments =
						task.Assignments.Cast<Assignment>();

					var searchCondition = schema.AssignmentsData.SearchCondition;

					// Applies the same name or group condition used for the resource list, so
					// assignments match the listed resources.
					if (searchCondition != null)
					{
						if (searchCondition.GetType() == typeof(ResourceNamesCase))
						{
							ResourceNamesCase resNamesCondition = (ResourceNamesCase)searchCondition;
							assignments = assignments
								.Where(a => resNamesCondition.Names.Contains(a.ResourceName));
						}
						else if (searchCondition.GetType() == typeof(ResourceGroupsCase))
						{
							ResourceGroupsCase resGroupCondition = (ResourceGroupsCase)searchCondition;
							assignments = assignments
								.Where(a => resGroupCondition.GroupNames.Contains(a.Resource.Group));
						}
					}

					if (schema.AssignmentsData.TimescaledData != null)
					{
						ti.GanttChart = new GanttChartInfo();

						// Dates are cut to whole days, so a period whose last day equals the
						// task's start or finish date still overlaps.
						var taskStart = ((DateTime)task.Start).Date;
						var taskFinish = ((DateTime)task.Finish).Date;

						// A period is kept if it lies inside the task or contains its start or
						// finish. For weekly periods and a task from week 1 to week 3, week 1
						// holds the start, week 2 lies inside and week 3 holds the finish.
						var taskPeriods = subPeriods.Where(p => {
							if ((p.Start >= taskStart && p.Finish <= taskFinish) ||
								(p.Start <= taskStart && p.Finish >= taskStart) ||
								(p.Start <= taskFinish && p.Finish >= taskFinish))
							{
								return true;
							}

							return false;
						});

						ti.GanttChart.Periods.AddRange(taskPeriods);
					}

					foreach (Assignment assn in assignments)
					{
						var assnInfo = new AssignmentInfo(assn.UniqueID, assn.ResourceName);

						// Cost resources carry no work, so their remaining work is left unset.
						// Other types convert from minutes to the project's default work units.
						if (assn.ResourceType != PjResourceTypes.pjResourceTypeCost)
						{
							assnInfo.RemainingWork =
								((double)assn.RemainingWork)
								.MinutesToDefaultWorkUnits(project, assn.ResourceType);
						}

                        ti.Assignments.Add(assnInfo); //must be added before ResourceFields setup

						if (schema.Fields != null && schema.AssignmentsData.ShowFields)
						{
							foreach (var field in schema.Fields)
							{
								assnInfo.Fields.Add(createFieldInfo(assn, field));
							}
						}

						// Each period adds up to two entries, reported first and then requested.
						// With 4 periods and both kinds set, an assignment gets 8 entries.
						if (schema.AssignmentsData.TimescaledData != null)
						{
							//add timescaled data
							foreach (TimePeriod period in subPeriods)
							{
								if (schema.AssignmentsData.TimescaledData.ResourceData.ReportedData != null)
								{
									var tsdInfo = createTimescaledDataInfo(assn,
										period,
										(int)schema.AssignmentsData.TimescaledData.ResourceData.ReportedData.Type,
										TimescaledDataInfo.TimescaledDataTypes.Reported);

									assnInfo.TimescaledData.Add(tsdInfo);
								}

								if (schema.AssignmentsData.TimescaledData.ResourceData.RequestedData != null)
								{
									var tsdInfo = createTimescaledDataInfo(assn,
										period,
										(int)schema.AssignmentsData.TimescaledData.ResourceData.RequestedData.Type,
										TimescaledDataInfo.TimescaledDataTypes.Requested);

									assnInfo.TimescaledData.Add(tsdInfo);
								}
							}
						}
					}
				}

				if (schema.NewAssignments != null)
				{
					ti.NewAssignments = new NewAssignmentsInfo() { Capacity = schema.NewAssignments.Capacity };
				}

				if (schema.TaskDetalization != null)
				{
					// Summaries get a detail area only when the schema does not disable it for
					// them; non-summary tasks always get one.
					if (task.Summary == false || !schema.TaskDetalization.DisableSummary)
					{
						ti.Detalization = new DetalizationInfo() { Capacity = schema.TaskDetalization.Capacity };
					}
				}
			}
		}

		/// <summary>
		/// The data kind chooses the entry class. The numeric data type is cast to the timescaled
		/// data enum, and the period's dimension is cast to a timescale unit for the read.
		/// </summary>
		private TimescaledDataInfo createTimescaledDataInfo(Assignment assn,
			TimePeriod period,
			int dataType,
			TimescaledDataInfo.TimescaledDataTypes dataKind)
		{
			TimescaledDataInfo tsdInfo = null;

			switch (dataKind)
			{
				case TimescaledDataInfo.TimescaledDataTypes.Reported:
					tsdInfo = new ReportedDataInfo(period);
					break;
				case TimescaledDataInfo.TimescaledDataTypes.Requested:
					tsdInfo = new RequestedDataInfo(period);
					break;
				default:
					break;
			}

			tsdInfo.Value =
				TimescaledDataAdapter.Read(period.Start, period.Finish,
					(PjTimescaleUnit)period.Dimension,
					assn,
					(PjAssignmentTimescaledData)dataType);

			return tsdInfo;
		}

		private FieldInfo createFieldInfo(Task task, FieldSettings fs)
		{
			var type = FieldInfo.GetFieldType(fs.Type);

			var fieldValue = toFieldInfoValue(task.GetFieldValue(fs.Type), type);

			// Editable only if the schema allows editing, the field is writable, and the task is
			// not a summary unless summary import is enabled.
			var available = !fs.ReadOnly
							&& (fs.ImportSummary || task. Summary == false)
							&& fs.Type.FieldIsWritable();

			return new FieldInfo(fs.Alias, fieldValue, fs.Type, type, available);
		}

		/// <summary>
		/// Schema fields are task-field constants and are mapped to the matching assignment field.
		/// Without a match, the value stays null and is typed as text and not editable.
		/// </summary>
		private FieldInfo createFieldInfo(Assignment assn, FieldSettings fs)
		{
			var type = FieldInfo.Types.Text;
			object fieldValue = null;
			bool available = !fs.ReadOnly;

			try
			{
				PjAssignmentField field = fs.Type.GetFieldConstant();

				type = FieldInfo.GetFieldType(field);

				fieldValue
					= toFieldInfoValue(assn.GetFieldValue(field), type, assn.ResourceType);

				available = available && field.FieldIsWritable(assn.ResourceType);
			}
			catch(NoFieldForConstantException)
			{
				available = false;
			}

			return new FieldInfo(fs.Alias, fieldValue, fs.Type, type, available);
		}

		private object toFieldInfoValue(object mspFieldValue, FieldInfo.Types type, PjResourceTypes? assnType = null)
		{
			object fieldValue = mspFieldValue;

			switch (type)
			{
				case FieldInfo.Types.Percent:
					// Percent values arrive as a short whole number, so 75 becomes 0.75.
					fieldValue = (double)((short)fieldValue) / 100.0;
					break;
				case FieldInfo.Types.Duration:
                    if (fieldValue.GetType() == typeof(string))
					{
						// Text such as "5 days" yields 5 from its first token. If parsing fails,
						// the original text is kept.
						string durValueString = fieldValue.ToString().Split(' ')[0];
						try
						{
							fieldValue = double.Parse(durValueString);
						}
						catch { }
					}
					else
					{
						// Numeric durations are minutes and are converted to the project's default
						// duration units.
						fieldValue =  ((double)(int)fieldValue).MinutesToUnits(project.DefaultDurationUnits, project);
					}
					break;
				case FieldInfo.Types.Work:

					if (fieldValue.GetType() == typeof(string))
					{
						string durValueString = fieldValue.ToString().Split(' ')[0];
						try
						{
							fieldValue = double.Parse(durValueString);
						}
						catch { }
					}
					else
					{
						// Numeric work is converted for tasks and for work-resource assignments;
						// values for other resource types pass through unchanged.
						if (!assnType.HasValue || assnType.Value == PjResourceTypes.pjResourceTypeWork)
						{
							fieldValue = ((double)fieldValue).MinutesToUnits(project.DefaultWorkUnits, project);
						}
					}

					break;
				default:
					break;
			}

			return fieldValue;
		}

		/// <summary>
		/// Aligns the first period to a day, week, month or year boundary, then chains periods
		/// until one starts after the finish. The last period can therefore extend past
		/// periodFinish; for example, months from 15 January to 3 March give January, February and
		/// March.
		/// </summary>
		private List<TimePeriod> splitPeriod(DateTime periodStart, DateTime periodFinish, TimescaledPeriodDimensions dimension)
		{
			List<TimePeriod> subPeriods = new List<TimePeriod>();

			DateTime curDate = periodStart;
			DateTime start = DateTime.MinValue;

			switch (dimension)
			{
				case TimescaledPeriodDimensions.Day:
					start = curDate;
					break;
				case TimescaledPeriodDimensions.Week:
					// Moves back to Monday: Sunday (0) goes back 6 days and Wednesday (3) goes
					// back 2.
					start = curDate.AddDays(-(((int)curDate.DayOfWeek + 6) % 7));
					break;
				case TimescaledPeriodDimensions.Month:
					start = new DateTime(curDate.Year, curDate.Month, 1);
					break;
				case TimescaledPeriodDimensions.Year:
					start = new DateTime(curDate.Year, 1, 1);
					break;
				default:
					break;
			}

			while (start <= periodFinish)
			{
				TimePeriod newPeriod = new TimePeriod(start, dimension);

				// The next period starts on the day after this one's finish, so periods neither
				// overlap nor leave gaps.
				start = newPeriod.Finish.AddDays(1);

				subPeriods.Add(newPeriod);
			}

			return subPeriods;
		}

		#endregion Methods
	}
}
