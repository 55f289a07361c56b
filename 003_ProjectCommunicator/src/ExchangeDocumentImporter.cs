/*
 * Writes an exchange document back into an open MS Project project. Matched and new resources get
 * their fields first; then each task found by unique ID gets its fields, assignments, timescaled
 * values and optional detail subtasks. Import is the entry point: it stores the document and a
 * timescaled-data flag in fields that the private helpers read during the same call. Schema
 * settings decide which fields may be written, whether summary rows are touched, and whether new
 * assignments and detalization are processed. Failures while setting a field or a timescaled value
 * are caught and logged through a shared trace source, and the import carries on.
 */
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExchangeDocument;
using ProjectCommunicator.ExchangeSchema;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Galnevik.MSProjectHelper;
using Resource = Microsoft.Office.Interop.MSProject.Resource;

namespace ProjectCommunicator
{
    public class ExchangeDocumentImporter : ExchangeDocsManager
    {

        /// <summary>
        /// One trace source shared by every importer instance; each LogEvents entry writes through
        /// it.
        /// </summary>
        private static TraceSource traceSrc = null;

        static ExchangeDocumentImporter()
        {
            traceSrc = new TraceSource("EDImporter");
            // Information also passes Critical, Error and Warning, and ActivityTracing passes the
            // Start and Stop events, so only Verbose messages are filtered out.
            traceSrc.Switch.Level = SourceLevels.Information | SourceLevels.ActivityTracing;
            // The global listener is added by reference, so Trace.Indent and Trace.Unindent change
            // the indentation of this source's output too, which gives the nested layout of the
            // import log.
            TraceListener globalListener = Trace.Listeners["MainListener"];
            if (globalListener != null)
                traceSrc.Listeners.Add(globalListener);
        }

        public ExchangeDocumentImporter(Application app, Project project, ExchangeSchema.ExchangeSchema schema) : base(app, project, schema)
        {
        }

        #region Import

        /// <summary>
        /// A fixed set of log messages, each pairing an event type and numeric id with a format
        /// string, so call sites pass only the format arguments.
        /// </summary>
        private class LogEvents
        {

            public static readonly LogEvents
                //INFROMATION
                ImportStart = new LogEvents(TraceEventType.Start, 1100, "Import started"),
                ImportFinish = new LogEvents(TraceEventType.Stop, 1200, "Import finished"),
                SheetStart = new LogEvents(TraceEventType.Start, 1300, "Sheet import started: {0}"),
                SheetFinish = new LogEvents(TraceEventType.Stop, 1400, "Sheet import finished: {0}"),
                StatusTSDFound = new LogEvents(TraceEventType.Information, 3100, "Document contains valid timescaled data: {0}"),
                ChangingResource = new LogEvents(TraceEventType.Information, 1010, "Importing to resource UID#{0} \"{1}\""),
                CreatingResource = new LogEvents(TraceEventType.Information, 1020, "Creating new resource \"{0}\""),
                ChangingTask = new LogEvents(TraceEventType.Information, 1030, "Importing to task UID#{0} \"{1}\""),
                CreatingTask = new LogEvents(TraceEventType.Information, 1031, "Creating new task ID#{0} \"{1}\""),
                WritingField = new LogEvents(TraceEventType.Information, 1040, "Writing field {0} = {1}"),
                ImportingFields = new LogEvents(TraceEventType.Information, 1050, "Writing fields"),
                ImportingAssignments = new LogEvents(TraceEventType.Information, 1060, "Writing assignments"),
                WritingAssignment = new LogEvents(TraceEventType.Information, 1061, "Writing assignment ID#{0} \"{1}\""),
                WritingTSD = new LogEvents(TraceEventType.Information, 1070, "Writing timescaled data: {0}"),
                WritingTSDValue = new LogEvents(TraceEventType.Information, 1071, "Value: {0}, from {1} to {2}"),
                ImportingDetalization = new LogEvents(TraceEventType.Information, 1080, "Importing detalization info"),
                //ERROR
                ErrorTaskField = new LogEvents(TraceEventType.Error, 201, "{0}"),
                ErrorAssignmentField = new LogEvents(TraceEventType.Error, 202, "{0}"),
                ErrorTSDValue = new LogEvents(TraceEventType.Error, 203, "{0}"),
                ErrorResourceField = new LogEvents(TraceEventType.Error, 204, "{0}");

            private readonly TraceEventType eventType;
            private readonly int id;
            private readonly string format;

            private LogEvents(TraceEventType eventType, int id, string format = "{0}")
            {
                this.eventType = eventType;
                this.id = id;
                this.format = format;
            }

            public void Trace(params object[] data)
            {
                // The data array fills the placeholders in the stored format; for the error
                // entries the format is just "{0}", so the exception message is logged as is.
                traceSrc.TraceEvent(eventType, id, format, data);
            }


        }

        /// <summary>
        /// Set by Import and read by the helpers during that call, so the helpers only work after
        /// Import has assigned it.
        /// </summary>
        private ExchangeDocument.ExchangeDocument doc;
        /// <summary>
        /// True only when the document's requested timescaled type equals the schema's, and reset
        /// on every Import so a previous document cannot enable writes.
        /// </summary>
        private bool tsdValid;

        public void Import(ExchangeDocument.ExchangeDocument document)
        {

            Licensing.Policy.CheckTaskQty(project);

            LogEvents.ImportStart.Trace();
            Trace.Indent();

            doc = document;
            tsdValid = false;

            // Resources go before tasks because new assignments later find their resource by name,
            // and a resource created here must already exist.
            if (doc.ResourceData != null)
            {
                LogEvents.SheetStart.Trace("Resources");
                Trace.Indent();

                foreach (ResourceInfo srcRes in doc.ResourceData.Resources)
                {
                    // Existing resources are matched by UniqueID against the document ID; rows
                    // with no match are skipped without a log entry.
                    Resource res = project.Resources.Cast<Resource>().FirstOrDefault(r => r.UniqueID == srcRes.ID);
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
                    foreach (ResourceInfo srcRes in doc.ResourceData.NewResources.Resources)
                    {
                        LogEvents.CreatingResource.Trace(srcRes.Name);
                        Trace.Indent();
                        // New resources are always added by name, with no check for an existing
                        // resource of the same name.
                        Resource res = project.Resources.Add(srcRes.Name);
                        importResourceFields(srcRes, res);
                        Trace.Unindent();
                    }
                }

                Trace.Unindent();
                LogEvents.SheetFinish.Trace("Resources");
            }

            AssignmentsDataSettings assnDataSet = schema.AssignmentsData;
            // Timescaled data counts only when the document has a timescaled area and the schema
            // requests resource timescaled data; otherwise tsdValid stays false and no timescaled
            // values are written.
            if (doc.TimescaledArea != null && assnDataSet != null && assnDataSet.TimescaledData != null && assnDataSet.TimescaledData.ResourceData.RequestedData != null)
            {
                RequestedTimescaledDataTypes? dt = doc.TimescaledArea.RequestedDataType;
                // The HasValue check stops two null types from counting as a match.
                if (dt == assnDataSet.TimescaledData.ResourceData.RequestedData.Type && dt.HasValue)
                {
                    tsdValid = true;
                    LogEvents.StatusTSDFound.Trace(dt);
                }
            }

            LogEvents.SheetStart.Trace("Tasks");
            Trace.Indent();
            foreach (TaskInfo srcT in document.Tasks)
                importTask(srcT);
            Trace.Unindent();
            LogEvents.SheetFinish.Trace("Tasks");


            Trace.Unindent();
            LogEvents.ImportFinish.Trace(traceSrc);
            Trace.Flush();
        }

        private void importResourceFields(ResourceInfo srcRes, Resource res)
        {

            if (!schema.AllowResFieldsImport)
                return;

            foreach (FieldInfo f in srcRes.Fields)
            {
                // res.Type is read again for each field, so once a resource-type field has been
                // written, the fields after it are checked against the new type.
                if (ResourceHelper.FieldIsWritable(f.NativeType, res.Type))
                {
                    LogEvents.WritingField.Trace(f.NativeType, f.Value);

                    object val = f.Value;

                    //Для ресурсных иститетуэ ChangeIsCostType поддержка отсутствует, выставляем напрямую и очень костыльно
                    if (f.NativeType == PjField.pjResourceType)
                    {
                        // A missing value counts as the work-type label. The material label maps
                        // to the material type, the work label to the work type, and any other
                        // text, including unknown labels, maps to the cost type.
                        string buff = (f.Value == null ? "Трудовой" : f.Value.ToString());
                        val = (buff == "Материальный" ? PjResourceTypes.pjResourceTypeMaterial :
                            (buff == "Трудовой" ? PjResourceTypes.pjResourceTypeWork : PjResourceTypes.pjResourceTypeCost));

                    }

                    // A failure on one field is logged and the loop moves on, so one bad value
                    // does not stop the other fields.
                    try
                    {
                        ResourceHelper.SetFieldValue(res, f.NativeType, val);
                    }
                    catch (Exception e)
                    {
                        LogEvents.ErrorResourceField.Trace(e.Message);
                    }
                }
            }
        }

        private void importTask(TaskInfo srcTask)
        {

            // Tasks are matched by UniqueID; document tasks with no match in the project are
            // skipped.
            Task task = project.Tasks.Cast<Task>().FirstOrDefault(t => t.UniqueID == srcTask.ID);

            if (task != null)
            {
                LogEvents.ChangingTask.Trace(task.UniqueID, task.Name);
                Trace.Indent();
                importTaskData(task, srcTask);
                Trace.Unindent();
            }


        }

        private void importTaskData(Task task, TaskInfo srcTask)
        {

            // Task and assignment fields are written only when the schema lists fields, because
            // importTaskFields filters against that list.
            if (schema.Fields != null)
                importTaskFields(task, srcTask.Fields);

            if (srcTask.Assignments.Count > 0)
                LogEvents.ImportingAssignments.Trace(traceSrc);
            Trace.Indent();
            foreach (AssignmentInfo assnInfo in srcTask.Assignments)
            {
                // An assignment ID not found on this task gives null, which importAssnData skips.
                Assignment assn = task.Assignments.Cast<Assignment>().FirstOrDefault(a => a.UniqueID == assnInfo.ID);
                importAssnData(assn, assnInfo);
            }
            Trace.Unindent();

            if (srcTask.NewAssignments != null && schema.NewAssignments != null)
            {

                if (srcTask.NewAssignments.Assignments.Count > 0)
                    LogEvents.ImportingAssignments.Trace(traceSrc);
                Trace.Indent();
                foreach (AssignmentInfo assnInfo in srcTask.NewAssignments.Assignments)
                {

                    // Resource names are compared case-insensitively, ignoring culture, and the
                    // first match wins.
                    Resource res = project.Resources.Cast<Resource>().FirstOrDefault(r => String.Equals(r.Name, assnInfo.ResourceName, StringComparison.InvariantCultureIgnoreCase));


                    Assignment assn = null;
                    if (res != null)
                    {
                        // New assignments are created only for resources not yet assigned to this
                        // task. If the resource is already assigned, assn is set back to null, so
                        // that row is skipped and the existing assignment is left unchanged.
                        assn = task.Assignments.Cast<Assignment>().FirstOrDefault(a => a.ResourceUniqueID == res.UniqueID);
                        if (assn == null)
                        {
                            assn = task.Assignments.Add(task.ID, res.ID);
                            // After the add, the assignment is looked up again by resource
                            // UniqueID on the task.
                            assn = task.Assignments.Cast<Assignment>().FirstOrDefault(a => a.ResourceUniqueID == res.UniqueID);
                        }
                        else
                            assn = null;

                    }


                    importAssnData(assn, assnInfo);
                }
                Trace.Unindent();
            }

            if (srcTask.Detalization != null && schema.TaskDetalization != null)
            {
                LogEvents.ImportingDetalization.Trace(traceSrc);
                Trace.Indent();

                new OutlineCreator();

                // Detail tasks are inserted directly after the parent by ID. Example: parent ID 10
                // puts the first detail row at 11. If that row's own detalization adds 2 tasks,
                // detI becomes 11 + 1 + 2 = 14 for the next row.
                int detI = task.ID + 1;
                foreach (TaskInfo detInfo in srcTask.Detalization.Tasks)
                {
                    LogEvents.CreatingTask.Trace(detI, detInfo.Name);
                    Trace.Indent();
                    Task t = project.Tasks.Add(detInfo.Name, detI);
                    // A detail row's outline level is relative to its parent, so level 1 under a
                    // level-2 task becomes level 3.
                    t.OutlineLevel = (short)(task.OutlineLevel + detInfo.OutlineLevel);
                    // The call is recursive, so a detail row can carry its own fields, assignments
                    // and further detalization. Any nested detalization is inserted after that
                    // detail task's ID, so the next detail row goes after the tasks it added.
                    int tasksBefore = project.Tasks.Count;
                    importTaskData(t, detInfo);
                    Trace.Unindent();
                    detI += 1 + project.Tasks.Count - tasksBefore;
                }

                Trace.Unindent();
            }


        }

        private void importTaskFields(Task task, IEnumerable<FieldInfo> fields)
        {

            LogEvents.ImportingFields.Trace(traceSrc);
            Trace.Indent();

            // The join keeps only document fields whose native type appears in the schema, and the
            // Where drops those the schema marks read-only. A type listed twice in the schema is
            // joined twice.
            foreach (var field in fields
                .Join(schema.Fields, taskField => taskField.NativeType, schField => schField.Type, (taskField, schField) => new { taskField, schField })
                .Where(a => !a.schField.ReadOnly)
                .Select(a => a.taskField))
            {
                // The schema entry always exists here because the join matched it. Summary tasks
                // get the field only when that entry allows summary import; ordinary tasks always
                // get it.
                if (schema.Fields.First(scField => scField.Type == field.NativeType).ImportSummary || !task.Summary)
                {
                    // Null values are skipped, so a field cannot be cleared through the import.
                    if (TaskHelper.FieldIsWritable(field.NativeType) && field.Value != null)
                    {
                        LogEvents.WritingField.Trace(field.NativeType, field.Value);
                        object val = toMspFieldValue(field.Value, field.Type);
                        try
                        {
                            TaskHelper.SetFieldValue(task, field.NativeType, val);
                        }
                        catch (Exception e)
                        {
                            LogEvents.ErrorTaskField.Trace(e.Message);
                        }
                    }
                }
            }

            Trace.Unindent();
        }

        /// <summary>
        /// A null assignment is the signal from the callers that nothing matched or the row must
        /// not be written.
        /// </summary>
        private void importAssnData(Assignment assn, AssignmentInfo assnInfo)
        {

            if (assn != null)
            { //если задание не null то работаем дальше, если нет - ничего не делаем.
                LogEvents.WritingAssignment.Trace(assnInfo.ID, assnInfo.ResourceName);
                Trace.Indent();

                if (schema.Fields != null)
                    importAssnFields(assn, assnInfo.Fields);

                importAssnTimescaledData(assn, assnInfo.TimescaledData);

                Trace.Unindent();
            }
        }

        private void importAssnFields(Assignment assn, IEnumerable<FieldInfo> fields)
        {
            foreach (var field in fields
                .Join(schema.Fields, assnField => assnField.NativeType, schField => schField.Type, (assnField, schField) => new { assnField, schField })
                .Where(a => !a.schField.ReadOnly)
                .Select(a => a.assnField))
            {
                // As for tasks, summary handling is decided by the assignment's parent task, so
                // assignments on summary tasks are written only when the schema entry allows it.
                if (schema.Fields.First(scField => scField.Type == field.NativeType).ImportSummary || !assn.Task.Summary)
                {
                    if (field.Value != null)
                    {
                        LogEvents.WritingField.Trace(field.NativeType, field.Value);
                        // The resource type is passed so that work values are converted to minutes
                        // only for work and material assignments; cost assignments keep the raw
                        // number.
                        object val = toMspFieldValue(field.Value, field.Type, assn.ResourceType);
                        try
                        {
                            PjAssignmentField fldConst = AssignmentHelper.GetFieldConstant(field.NativeType);
                            // Writability depends on the assignment's resource type, so a field
                            // may be silently skipped for one assignment and written for another.
                            if (AssignmentHelper.FieldIsWritable(fldConst, assn.ResourceType))
                                AssignmentHelper.SetFieldValue(assn, fldConst, val);
                        }
                        catch (Exception e)
                        {
                            LogEvents.ErrorAssignmentField.Trace(e.Message);
                        }
                    }
                }
            }
        }

        private void importAssnTimescaledData(Assignment assn, List<TimescaledDataInfo> timescaledData)
        {

            if (doc.TimescaledArea != null && tsdValid)
            { //Если документ содержит тсд и соответстует тсд схемы
                RequestedTimescaledDataTypes? reqType = doc.TimescaledArea.RequestedDataType;

                if (timescaledData.Count > 0)
                    LogEvents.WritingTSD.Trace(reqType);
                Trace.Indent();
                foreach (var tsData in timescaledData)
                {
                    // GetType equality accepts only exact RequestedDataInfo entries with a value;
                    // other timescaled entries in the list are ignored.
                    if (tsData.GetType() == typeof(RequestedDataInfo) && tsData.Value != null)//Запрашиваемый тип данных в результатах
                    {
                        if (tsData.Value != null)
                        {
                            LogEvents.WritingTSDValue.Trace(tsData.Value, tsData.Period.Start, tsData.Period.Finish);
                            try
                            {
                                // Each value is written for its own period and dimension, using
                                // the document's requested type, which tsdValid has already
                                // matched to the schema.
                                TimescaledDataAdapter.Write(tsData.Period.Start, tsData.Period.Finish,
                                    tsData.Period.Dimension, assn, reqType.Value, tsData.Value.Value);
                            }
                            catch (Exception e)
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
        /// Converts document values to the units the MS Project field setters take; types not
        /// listed here are returned unchanged.
        /// </summary>
        private object toMspFieldValue(object fieldInfoValue, FieldInfo.Types type, PjResourceTypes? assnType = null)
        {
            object value = fieldInfoValue;
            switch (type)
            {
                case FieldInfo.Types.Percent:
                    // Percentages arrive as fractions, so 0.25 becomes 25.
                    value = ((double)value) * 100;
                    break;
                case FieldInfo.Types.Duration:
                    // Durations arrive in the project's default duration units and are converted
                    // to minutes by the project's settings.
                    value = ApplicationHelper.UnitsToMinutes((double)value, project.DefaultDurationUnits, project);
                    break;
                case FieldInfo.Types.Work:
                    //Минуты, работает только для типов ресурсов "Трудовой" и "Материальный"
                    if (assnType == null || assnType.Value == PjResourceTypes.pjResourceTypeWork || assnType.Value == PjResourceTypes.pjResourceTypeMaterial)
                        value = ApplicationHelper.UnitsToMinutes((double)value, project.DefaultWorkUnits, project);
                    break;
            }
            return value;
        }

        #endregion
    }
}
