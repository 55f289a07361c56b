/*
 * Writes an exchange document's edits back into an open Microsoft Project plan. It first writes
 * resource fields, both for existing resources matched by unique ID and for new ones it creates.
 * Then it handles tasks matched by unique ID, including their assignment fields and timescaled
 * values, new assignments found by resource name, and child tasks inserted beneath them. Import
 * drives the whole pass and sets the shared state that the per-assignment methods read: the
 * current document and whether its timescaled data may be written. Failed field and value writes
 * are caught and logged through one shared trace source, so the remaining writes continue. Sheet
 * values are converted to Project's internal units before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Schema;
using Galnevik.MSProjectHelper;
using ProjectCommunicator.Licensing;
using ProjectCommunicator.Properties;
using System.Diagnostics;

namespace ProjectCommunicator.ExcelExchange
{
    /// <summary>
    /// Implements importing of fields and timescaled data for resources, tasks and assignments from ExchangeDocument into MS Project.
    /// </summary>
    public class ExchangeDocumentImporter : ExchangeDocumentManager
    {
        #region Initialization

        /// <summary>
        /// Shared by every importer instance and by LogEvents; its events also reach the listener
        /// named MainListener when one is registered.
        /// </summary>
        private static readonly TraceSource traceSrc;

        static ExchangeDocumentImporter()
        {
            traceSrc = new TraceSource("EDImporter");
            // Information combined with activity tracing lets through errors, information messages
            // and the Start/Stop events declared below, while verbose messages are filtered out.
            traceSrc.Switch.Level = SourceLevels.Information | SourceLevels.ActivityTracing;

            // A missing listener is not an error: the lookup yields null and the source keeps only
            // its own listeners.
            var listener = Trace.Listeners["MainListener"];
            if (listener != null)
            {
                traceSrc.Listeners.Add(listener);
            }
        }

        public ExchangeDocumentImporter(Microsoft.Office.Interop.MSProject.Application app, Project project, ExchangeSchema schema) : base(app, project, schema) { }

        #endregion

        /// <summary>
        /// Stored as ints so that the NativeType of an imported field can be compared with them
        /// after a cast.
        /// </summary>
        private const int ResourceTypeFieldId = (int)PjField.pjResourceType;

        /// <summary>
        /// Assignment fields whose NativeType equals this ID are held back from the first field
        /// pass and written after the timescaled data.
        /// </summary>
        private const int AssignmentHyperlinkAddressFieldId = (int)PjField.pjTaskHyperlinkAddress;

        /// <summary>
        /// Set at the start of each Import; importAssnTimescaledData, several calls deep, reads its
        /// timescaled area from here.
        /// </summary>
        private ExchangeDocument doc;

        /// <summary>
        /// Gates every timescaled write for the current import; it is set only in the validation
        /// step of Import.
        /// </summary>
        private bool tsdValid;

        /// <summary>
        /// Pairs an event type, a numeric event ID and a format string so each log message is
        /// declared once. IDs group by kind: 1xxx for progress, 201 to 204 for per-write errors and
        /// 3100 for status.
        /// </summary>
        private class LogEvents
        {
            public static readonly LogEvents ImportStart = new LogEvents(System.Diagnostics.TraceEventType.Start, 1100, "Import started");
            public static readonly LogEvents ImportFinish = new LogEvents(System.Diagnostics.TraceEventType.Stop, 1200, "Import finished");
            public static readonly LogEvents SheetStart = new LogEvents(TraceEventType.Start, 1300, "Sheet import started: {0}");
            public static readonly LogEvents SheetFinish = new LogEvents(TraceEventType.Stop, 1400, "Sheet import finished: {0}");
            public static readonly LogEvents StatusTSDFound = new LogEvents(TraceEventType.Information, 3100, "Document contains valid timescaled data: {0}");
            public static readonly LogEvents ChangingResource = new LogEvents(TraceEventType.Information, 1010, @"Importing to resource UID#{0} ""{1}""");
            public static readonly LogEvents CreatingResource = new LogEvents(TraceEventType.Information, 1020, @"Creating new resource ""{0}""");
            public static readonly LogEvents ChangingTask = new LogEvents(TraceEventType.Information, 1030, @"Importing to task UID#{0} ""{1}""");
            public static readonly LogEvents CreatingTask = new LogEvents(TraceEventType.Information, 1031, @"Creating new task ID#{0} ""{1}""");
            public static readonly LogEvents WritingField = new LogEvents(TraceEventType.Information, 1040, "Writing field {0} = {1}");
            public static readonly LogEvents ImportingFields = new LogEvents(TraceEventType.Information, 1050, "Writing fields");
            public static readonly LogEvents ImportingAssignments = new LogEvents(TraceEventType.Information, 1060, "Writing assignments");
            public static readonly LogEvents WritingAssignment = new LogEvents(TraceEventType.Information, 1061, @"Writing assignment ID#{0} ""{1}""");
            public static readonly LogEvents WritingTSD = new LogEvents(TraceEventType.Information, 1070, "Writing timescaled data: {0}");
            public static readonly LogEvents WritingTSDValue = new LogEvents(TraceEventType.Information, 1071, "Value: {0}, from {1} to {2}");
            public static readonly LogEvents ImportingDetalization = new LogEvents(TraceEventType.Information, 1080, "Importing detalization info");
            public static readonly LogEvents ErrorTaskField = new LogEvents(TraceEventType.Error, 201, "{0}");
            public static readonly LogEvents ErrorAssignmentField = new LogEvents(TraceEventType.Error, 202, "{0}");
            public static readonly LogEvents ErrorTSDValue = new LogEvents(TraceEventType.Error, 203, "{0}");
            public static readonly LogEvents ErrorResourceField = new LogEvents(TraceEventType.Error, 204, "{0}");

            readonly TraceEventType eventType;
            readonly int id;
            readonly string format;

            private LogEvents(TraceEventType eventType, int id, string format = "{0}")
            {
                this.eventType = eventType;
                this.id = id;
                this.format = format;
            }

            /// <summary>
            /// Formats data into the format string through the shared trace source, so the
            /// arguments passed must cover the format's placeholders.
            /// </summary>
            public void Trace(params object[] data) => traceSrc.TraceEvent(eventType, id, format, data);
        }

        public void Import(ExchangeDocument document)
        {
            // The policy check comes before the application state is changed and outside the try
            // block, so it runs ahead of any write to the plan.
            Policy.CheckTaskQty(project);
            LogEvents.ImportStart.Trace();
            Trace.Indent();

            doc = document;
            tsdValid = false;
            // Screen updating and the planning wizard's alerts are switched off for the duration of
            // the import, while calculation stays on so that field writes recalculate as they go.
            // RevertLast in the finally block restores the previous state, also when an exception
            // escapes.
            AppStateManager.Disable(disableCalculation: false, disableScreen: true, disablePlanningWizard: true);
            try
            {

                #region Resources

                // Resources are written before tasks, so the name lookup for new assignments also
                // finds resources created earlier in this same pass.
                if (doc.ResourceData != null)
                {
                    LogEvents.SheetStart.Trace("Resources");
                    Trace.Indent();

                    foreach (var srcRes in doc.ResourceData.Resources)
                    {
                        // Rows are matched to existing resources by unique ID; a row with no match
                        // is skipped rather than created.
                        var res = project.Resources.Cast<Resource>().FirstOrDefault(r => r.UniqueID == srcRes.ID);
                        if (res != null)
                        {
                            LogEvents.ChangingResource.Trace(res.UniqueID, res.Name);
                            Trace.Indent();

                            importResourceFields(srcRes, res);

                            Trace.Unindent();
                        }
                    }

                    if (doc.ResourceData.NewResources != null)
                    {
                        foreach (var srcRes in doc.ResourceData.NewResources.Resources)
                        {
                            LogEvents.CreatingResource.Trace(srcRes.Name);
                            Trace.Indent();

                            // The resource is created with only its name, and the row's fields are
                            // then written onto it exactly as for an existing resource.
                            var res = project.Resources.Add(srcRes.Name);
                            importResourceFields(srcRes, res);

                            Trace.Unindent();
                        }
                    }

                    Trace.Unindent();
                    LogEvents.SheetFinish.Trace("Resources");
                }

                #endregion

                var assnDataSettings = schema.AssignmentsData;

                #region Validation

                // Timescaled data is imported only when the document header's requested data type
                // matches the type configured in the schema and is not null. tsdValid stays false
                // otherwise and importAssnTimescaledData writes nothing. It is reset for each Import.
                if (doc.TimescaledArea != null && assnDataSettings != null && assnDataSettings.TimescaledData != null && assnDataSettings.TimescaledData.ResourceData.RequestedData != null)
                {
                    var headerReqType = doc.TimescaledArea.RequestedDataType;
                    // Two nulls would compare equal, so null is ruled out separately before the
                    // match counts as valid.
                    if (headerReqType == assnDataSettings.TimescaledData.ResourceData.RequestedData.Type && headerReqType != null)
                    {
                        tsdValid = true;
                        LogEvents.StatusTSDFound.Trace(headerReqType);
                    }
                }

                #endregion

                #region Tasks

                LogEvents.SheetStart.Trace("Tasks");
                Trace.Indent();

                foreach (var task in document.Tasks)
                {
                    importTask(task);
                }

                Trace.Unindent();
                LogEvents.SheetFinish.Trace("Tasks");
                #endregion
            }
            finally
            {
                AppStateManager.RevertLast();
            }
            Trace.Unindent();
            LogEvents.ImportFinish.Trace(traceSrc);
            // Flushes the trace listeners once the whole import, including the state revert, has
            // finished.
            Trace.Flush();
        }

        /// <summary>
        /// Writes each writable, non-empty field of one sheet row onto a resource and maps the
        /// resource type text to Project's enum; nothing is written when the schema disallows
        /// resource field import.
        /// </summary>
        private void importResourceFields(ResourceInfo srcRes, Resource res)
        {
            if (schema.AllowResFieldsImport)
            {
                foreach (var field in srcRes.Fields)
                {
                    #region Select appropriate fields and check if import is enabled

                    // Writability is checked against res.Type as it stands for each field, so a
                    // Type field earlier in the row changes which later fields pass this check.
                    if (!ResourceHelper.FieldIsWritable(field.NativeType, res.Type))
                        continue;

                    #endregion

                    LogEvents.WritingField.Trace(field.NativeType, field.Value);
                    object mspValue = field.Value;

                    if ((int)field.NativeType == ResourceTypeFieldId)
                    {
                        // An empty type cell counts as a work resource. Text equal to the material
                        // label maps to material and the work label maps to work; any other text,
                        // for example a label for neither, becomes a cost resource.
                        var resType = field.Value == null ? TxtExcel.SSWriter_WorkRes : field.Value.ToString();
                        mspValue = resType == TxtExcel.SSWriter_MaterialRes ? PjResourceTypes.pjResourceTypeMaterial : (resType == TxtExcel.SSWriter_WorkRes ? PjResourceTypes.pjResourceTypeWork : PjResourceTypes.pjResourceTypeCost);
                    }
                    // An empty cell leaves the field as it is, as for tasks and assignments (a new
                    // resource's empty Name cell would otherwise clear the name given for it).
                    if (mspValue == null)
                        continue;

                    try
                    {
                        // A failed write is logged and the loop moves on, so one bad cell does not
                        // stop the rest of the row.
                        ResourceHelper.SetFieldValue(res, field.NativeType, mspValue);
                    }
                    catch (System.Exception e)
                    {
                        LogEvents.ErrorResourceField.Trace(e.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Looks up the plan task whose unique ID matches the row; a row with no matching task is
        /// skipped together with its assignments and child tasks.
        /// </summary>
        private void importTask(TaskInfo srcTask)
        {
            var task = project.Tasks
                .Cast<Task>()
                .Where(t => t != null)
                .FirstOrDefault(t => t.UniqueID == srcTask.ID);

            if (task != null)
            {
                LogEvents.ChangingTask.Trace(task.UniqueID, task.Name);
                Trace.Indent();

                importTaskData(task, srcTask);

                Trace.Unindent();
            }
        }

        /// <summary>
        /// Applies one task row in order: its fields, its existing assignments, its new assignments
        /// and then its child tasks, recursing into each child so that detalization can nest to any
        /// depth.
        /// </summary>
        private void importTaskData(Task task, TaskInfo srcTask)
        {
            if (schema.Fields != null)
            {
                importTaskFields(task, srcTask.Fields);
            }

            #region Import assignments

            if (srcTask.Assignments.Count > 0)
            {
                LogEvents.ImportingAssignments.Trace(traceSrc);
            }

            Trace.Indent();
            foreach (var assnInfo in srcTask.Assignments)
            {
                // An assignment ID that is not found on this task yields null, which
                // importAssnData ignores.
                var assn = task.Assignments.Cast<Assignment>().FirstOrDefault(a => a.UniqueID == assnInfo.ID);

                importAssnData(assn, assnInfo);
            }
            Trace.Unindent();

            #endregion

            #region Write new assignments

            // New assignments are written only when both the row and the schema carry a
            // new-assignments section.
            if (srcTask.NewAssignments != null && schema.NewAssignments != null)
            {
                if (srcTask.NewAssignments.Assignments.Count > 0)
                {
                    LogEvents.ImportingAssignments.Trace(traceSrc);
                }

                Trace.Indent();
                foreach (var assnInfo in srcTask.NewAssignments.Assignments)
                {
                    // Resources are matched by name, ignoring case under the invariant culture; a
                    // name with no resource leaves assn null, so the row writes nothing.
                    var res = project.Resources
                        .Cast<Resource>()
                        .FirstOrDefault(r => string.Equals(r.Name, assnInfo.ResourceName, StringComparison.InvariantCultureIgnoreCase));

                    Assignment assn = null;

                    if (res != null)
                    {
                        assn = task.Assignments
                            .Cast<Assignment>()
                            .FirstOrDefault(a => a.ResourceUniqueID == res.UniqueID);

                        // Only a resource not yet assigned to the task gets a new assignment; when
                        // one already exists, assn is reset to null and this row writes nothing to
                        // it.
                        if (assn == null)
                        {
                            assn = task.Assignments.Add(task.ID, res.ID);
                            // After the add, the assignment is looked up again in the task's
                            // collection by the resource's unique ID, and that instance receives
                            // the row's data.
                            assn = task.Assignments
                                .Cast<Assignment>()
                                .FirstOrDefault(a => a.ResourceUniqueID == res.UniqueID);
                        }
                        else
                        {
                            assn = null;
                        }
                    }

                    importAssnData(assn, assnInfo);
                }
                Trace.Unindent();
            }

            #endregion

            #region Create and import child tasks

            if (srcTask.Detalization != null && schema.TaskDetalization != null)
            {
                LogEvents.ImportingDetalization.Trace(traceSrc);
                Trace.Indent();

                // Child tasks are inserted at consecutive positions starting directly below the
                // parent's ID. Each child's own detalization recurses through importTaskData, and
                // because project.Tasks.Add takes a position, tasks added there shift the tasks
                // that follow. The counter advances past the child and the grandchildren the
                // recursion added, so the next sibling comes after them.
                int childTaskID = task.ID + 1;

                foreach (var srcChildTask in srcTask.Detalization.Tasks)
                {
                    LogEvents.CreatingTask.Trace(childTaskID, srcChildTask.Name);
                    Trace.Indent();

                    // Counting tasks before the add and after the recursion measures how many rows
                    // this child contributed. For example, with the parent at ID 10, the first
                    // child goes in at 11 and its recursion adds two grandchildren at 12 and 13;
                    // Count grows by 3, so the next sibling goes in at 14.
                    int tasksBefore = project.Tasks.Count;
                    var childTask = project.Tasks.Add(srcChildTask.Name, childTaskID);
                    // The row's outline level is relative to the parent: a parent at level 2 and a
                    // child row at level 1 give level 3.
                    childTask.OutlineLevel = (short)(task.OutlineLevel + srcChildTask.OutlineLevel);
                    importTaskData(childTask, srcChildTask);

                    Trace.Unindent();

                    // since all tasks are added at UID + 1 of task's position, there is no need to call OutlineCreator.Apply
                    childTaskID += project.Tasks.Count - tasksBefore;
                }

                Trace.Unindent();
            }

            #endregion
        }

        #region Helper methods

        /// <summary>
        /// Writes the task-row fields that the schema lists and does not mark read-only. The join
        /// drops fields the schema does not know, and a type listed twice in the schema yields the
        /// field twice.
        /// </summary>
        private void importTaskFields(Task task, IEnumerable<FieldInfo> fields)
        {
            LogEvents.ImportingFields.Trace(traceSrc);
            Trace.Indent();

            var fieldsToSet = fields.Join(schema.Fields, taskField => taskField.NativeType, schField => schField.Type, (taskField, schField) => new { taskField, schField })
                .Where(a => !a.schField.ReadOnly)
                .Select(a => a.taskField);
            foreach (var taskField in fieldsToSet)
            {
                // A summary task takes a field only when the first schema entry for that type
                // allows summary import.
                var importSummary = schema.Fields.First(scField => scField.Type == taskField.NativeType).ImportSummary;
                if ((bool)task.Summary && !importSummary)
                    continue;

                // Empty cells, carried as null values, leave the task field unchanged.
                if (TaskHelper.FieldIsWritable(taskField.NativeType) && taskField.Value != null)
                {
                    LogEvents.WritingField.Trace(taskField.NativeType, taskField.Value);

                    var mspFieldInfo = TaskHelper.GetFieldInfo(taskField.NativeType);
                    // Enterprise fields are written as they come. Other values go through unit
                    // conversion, which needs a boxed double for percent, duration and work fields
                    // and runs before the try block.
                    object mspValue = mspFieldInfo.Enterprise ? taskField.Value : toMspFieldValue(taskField.Value, taskField.Type);

                    try
                    {
                        TaskHelper.SetFieldValue(task, taskField.NativeType, mspValue);
                    }
                    catch (System.Exception e)
                    {
                        LogEvents.ErrorTaskField.Trace(e.Message);
                    }
                }
            }

            Trace.Unindent();
        }

        /// <summary>
        /// Writes one assignment row in three steps; a null assignment, from an unmatched ID or a
        /// skipped new row, writes nothing at all.
        /// </summary>
        private void importAssnData(Assignment assn, AssignmentInfo assnInfo)
        {
            if (assn != null)
            {
                LogEvents.WritingAssignment.Trace(assnInfo.ID, assnInfo.ResourceName);
                Trace.Indent();

                if (schema.Fields != null)
                {
                    importAssnFields(assn, assnInfo.Fields.Where(f => (int)f.NativeType != AssignmentHyperlinkAddressFieldId));
                }

                // With tsdValid false, or with no timescaled area, this call writes nothing, and
                // only the two field passes apply.
                importAssnTimescaledData(assn, assnInfo.TimescaledData);

                // Урл ссылки должны списываться после меняющих расчет полей
                if (schema.Fields != null)
                {
                    importAssnFields(assn, assnInfo.Fields.Where(f => (int)f.NativeType == AssignmentHyperlinkAddressFieldId));
                }

                Trace.Unindent();
            }
        }

        /// <summary>
        /// Uses the same schema join and summary rule as for tasks, with the summary flag read from
        /// the assignment's task. Values are converted with the assignment's resource type, so work
        /// on material and cost assignments stays as given.
        /// </summary>
        private void importAssnFields(Assignment assn, IEnumerable<FieldInfo> fields)
        {

            var fieldsToSet = fields.Join(schema.Fields, assnField => assnField.NativeType, schField => schField.Type, (assnField, schField) => new { assnField, schField })
                .Where(a => !a.schField.ReadOnly)
                .Select(a => a.assnField);
            foreach (var assnField in fieldsToSet)
            {
                var importSummary = schema.Fields.First(scField => scField.Type == assnField.NativeType).ImportSummary;
                if ((bool)assn.Task.Summary && !importSummary)
                    continue;

                if (assnField.Value != null)
                {
                    LogEvents.WritingField.Trace(assnField.NativeType, assnField.Value);

                    var mspValue = toMspFieldValue(assnField.Value, assnField.Type, assn.ResourceType);

                    try
                    {
                        // The native type is mapped to an assignment field constant and checked
                        // for writability inside the try. A failed mapping or write is logged and
                        // the next field still runs, while fields that are not writable for this
                        // resource type are passed over silently.
                        var mspFieldType = AssignmentHelper.GetFieldConstant(assnField.NativeType);
                        if (AssignmentHelper.FieldIsWritable(mspFieldType, assn.ResourceType))
                        {
                            AssignmentHelper.SetFieldValue(assn, mspFieldType, mspValue);
                        }
                    }
                    catch (System.Exception e)
                    {
                        LogEvents.ErrorAssignmentField.Trace(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each requested-data value of an assignment row over its own period, using the
        /// data type from the document header for all of them.
        /// </summary>
        private void importAssnTimescaledData(Assignment assn, List<TimescaledDataInfo> timescaledData)
        {
            if (doc.TimescaledArea != null && tsdValid)
            {
                var requestedDataType = doc.TimescaledArea.RequestedDataType;

                if (timescaledData.Count > 0)
                {
                    LogEvents.WritingTSD.Trace(requestedDataType);
                }

                Trace.Indent();

                foreach (var data in timescaledData)
                {
                    // An exact type match, so only RequestedDataInfo entries are written, and
                    // neither other TimescaledDataInfo kinds nor subclasses of it are.
                    if (data.GetType() == typeof(RequestedDataInfo))
                    {
                        // Periods without a value are skipped, so nothing is written for them.
                        if (data.Value.HasValue && data.Value != null)
                        {
                            LogEvents.WritingTSDValue.Trace(data.Value, data.Period.Start, data.Period.Finish);

                            try
                            {
                                // The period's dimension and the header's data type are cast
                                // directly to Project's enums, so their numeric values must equal
                                // Project's constants.
                                Galnevik.MSProjectHelper.TimescaledDataAdapter.Write(
                                    data.Period.Start,
                                    data.Period.Finish,
                                    (PjTimescaleUnit)data.Period.Dimension,
                                    assn,
                                    (PjAssignmentTimescaledData)requestedDataType.Value,
                                    data.Value.Value);
                            }
                            catch (System.Exception e)
                            {
                                LogEvents.ErrorTSDValue.Trace(e.Message);
                            }
                        }
                    }
                }

                Trace.Unindent();
            }
        }

        /// <summary>
        /// improver of lost percent and other fractional values
        /// </summary>
        /// <param name="fieldInfoValue">is a value from FieldInfo to set to ms project</param>
        /// <param name="type">is a type of value to set to ms project</param>
        /// <param name="assnType">is a resource type of assignment</param>
        private object toMspFieldValue(
            object fieldInfoValue, 
            FieldInfo.Types type,
            PjResourceTypes? assnType = null)
        {
            object mspValue = fieldInfoValue;

            // Each cast below unboxes, so a converted value must be a boxed double; any other
            // boxed type throws InvalidCastException.
            switch (type)
            {
                case FieldInfo.Types.Percent:
                    // Percent cells hold fractions, so 0.25 becomes 25 before writing.
                    mspValue = (double)mspValue * 100;
                    break;
                case FieldInfo.Types.Duration:
                    // Durations arrive in the project's default duration units and are converted
                    // to minutes, the unit Project stores durations in.
                    mspValue = ApplicationHelper.UnitsToMinutes((double)mspValue, project.DefaultDurationUnits, project);
                    break;
                case FieldInfo.Types.Work:
                    // For material and cost resource assignments, work is left unconverted, because their
                    // work values are not time based. With no resource type given, as for tasks, the
                    // value is always converted.
                    if (assnType == null || assnType == PjResourceTypes.pjResourceTypeWork)
                    {
                        mspValue = ApplicationHelper.UnitsToMinutes((double)mspValue, project.DefaultWorkUnits, project);
                    }
                    break;
                // Every other type, such as text or dates, is returned unchanged.
                default:
                    break;
            }

            return mspValue;
        }
        #endregion
    }
}
