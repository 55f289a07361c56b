/*
 * Moves values between resource assignments and task fields, following the column definitions in
 * SettingsManager.Settings.Columns. UpdateColumns walks the non-summary tasks of the active
 * project with application state disabled. For each task, updateTask matches each assignment's
 * resource, by code or by group, against each column and calls syncAssnAndTaskField for every
 * match. That method either writes an assignment value into the task field, or fills an empty task
 * field from the assignment, or writes the task value back into the assignment. Work values pass
 * through the project's default work units, and data mismatches and the two caught field
 * exceptions go to the OperationLog.
 */
using System.Collections.Generic;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ResColumns
{
    public class Processor
    {
        /// <summary>
        /// Log event definitions pairing a trace level and event id with a localized message,
        /// shared by all calls in this class.
        /// </summary>
        private static class RCEvents
        {
            public static readonly EventGenerator UpdateStart =
                new EventGenerator(System.Diagnostics.TraceEventType.Start, 31100, TxtResColumns.Log_UpdateStart);
            public static readonly EventGenerator WarningZeroCol =
                new EventGenerator(System.Diagnostics.TraceEventType.Warning, 33010, TxtResColumns.Log_WarningZeroCol);
            public static readonly EventGenerator WarningWorkLabel =
                new EventGenerator(System.Diagnostics.TraceEventType.Warning, 33020, TxtResColumns.Log_WarningWorkLabel);
            public static readonly EventGenerator WarningColumnNonzero =
                new EventGenerator(System.Diagnostics.TraceEventType.Warning, 33030, TxtResColumns.Log_WarningColumnNonzero);
            public static readonly EventGenerator ErrorDuplicateGroup =
                new EventGenerator(System.Diagnostics.TraceEventType.Error, 34010, TxtResColumns.Log_ErrorDuplicateGroup);
        }

        /// <summary>
        /// Returns without doing anything when no project is active.
        /// </summary>
        public static void UpdateColumns(OperationLog log)
        {
            Project doc = PBApp.MSPApp.ActiveProject;

            if (doc != null)
            {
                // Paired with RevertLast after the task loop, also when it throws.
                AppStateManager.Disable(true, true, false);
                try
                {
                    log.TraceEvent(RCEvents.UpdateStart);

                    // Null entries and summary tasks are skipped, so only non-summary tasks are
                    // synced.
                    foreach (Task task in doc.Tasks)
                    {
                        if (task != null && !task.Summary)
                        {
                            updateTask(log, task);
                        }
                    }
                }
                finally
                {
                    AppStateManager.RevertLast();
                }
            }
        }

        private static void updateTask(OperationLog log, Task task)
        {
            // Starts as a copy of every configured column; each column that some assignment
            // matches is removed, so what remains afterwards are columns with no matching resource
            // on this task.
            List<ColumnProperties> columns = new List<ColumnProperties>();
            columns.AddRange(SettingsManager.Settings.Columns);
            // Keys of the form FieldId/ResourceId for group columns already applied on this task,
            // e.g. field 12 and group Design give "12/Design". A later assignment from the same
            // group with the same key is not synced; its group id is recorded for one error per
            // group after the loop.
            HashSet<string> columnsProcessedByGroup = new HashSet<string>();
            HashSet<string> reportedDuplicateIds = new HashSet<string>();

            foreach (Assignment assn in task.Assignments)
            {
                if (assn != null)
                {
                    foreach (ColumnProperties col in SettingsManager.Settings.Columns)
                    {
                        if (col.IdentificationMode == ColumnIdentificationModes.ByGroup)
                        {
                            // Group matching is exact, case-sensitive string equality with the
                            // resource's Group.
                            if (col.ResourceId == assn.Resource.Group)
                            {
                                string comboKey = col.FieldId.ToString() + "/" + col.ResourceId;
                                if (columnsProcessedByGroup.Contains(comboKey))
                                {
                                    if (!reportedDuplicateIds.Contains(col.ResourceId))
                                    {
                                        reportedDuplicateIds.Add(col.ResourceId);
                                    }
                                }
                                else
                                {
                                    syncAssnAndTaskField(log, task, assn, col);
                                    // List.Remove drops this same instance, since ColumnProperties
                                    // does not override Equals; removing an already removed column
                                    // does nothing.
                                    columns.Remove(col);
                                    columnsProcessedByGroup.Add(comboKey);
                                }
                            }
                        }
                        else
                        {
                            // Code columns have no duplicate guard: every assignment whose
                            // resource Code equals ResourceId is synced in turn.
                            if (col.ResourceId == assn.Resource.Code)
                            {
                                syncAssnAndTaskField(log, task, assn, col);
                                columns.Remove(col);
                            }
                        }
                    }
                }
            }

            // Leftover columns have no assignment for their resource on this task, so a positive
            // number in their task field is reported as a warning; material-label columns are not
            // checked.
            foreach (ColumnProperties col in columns)
            {
                if (col.AssignmentDataType != AssignmentDataTypes.MaterialLabel)
                {
                    double value = getFieldDoubleValue(task, col.PjFieldId);

                    if (value > 0)
                    {
                        log.TraceEvent(RCEvents.WarningColumnNonzero, col.Title, task.ID, task.Name);
                    }
                }
            }

            // Duplicates are logged once per group id per task, after all assignments are
            // processed.
            foreach (string id in reportedDuplicateIds)
            {
                log.TraceEvent(RCEvents.ErrorDuplicateGroup, task.ID, task.Name, id);
            }
        }

        /// <summary>
        /// Only InvalidTaskFieldException and SetTaskFieldException are caught and logged; any
        /// other exception reaches UpdateColumns, whose finally still restores application state.
        /// </summary>
        private static void syncAssnAndTaskField(OperationLog log, Task task, Assignment assn, ColumnProperties col)
        {
            PjField fieldId = col.PjFieldId;
            try
            {
                if (col.Direction == ColumnDirections.AssignmentToTask)
                {
                    // Labels are copied only from material resources; for any other resource type
                    // WarningWorkLabel is logged and the field is left untouched.
                    if (col.AssignmentDataType == AssignmentDataTypes.MaterialLabel)
                    {
                        if (assn.ResourceType == PjResourceTypes.pjResourceTypeMaterial)
                        {
                            TaskHelper.SetFieldValue(task, fieldId, assn.Resource.MaterialLabel);
                        }
                        else
                        {
                            log.TraceEvent(RCEvents.WarningWorkLabel, col.Title, assn.ResourceName);
                        }
                    }
                    else if (col.AssignmentDataType == AssignmentDataTypes.WorkUntilStatusDate)
                    {
                        Project doc = PBApp.MSPApp.ActiveProject;
                        double? value;
                        // When StatusDate is not a DateTime value, 0 is written. Otherwise work is
                        // read by days from the assignment's Start to the status date, and a null
                        // result becomes 0.
                        if (doc.StatusDate.GetType() == typeof(System.DateTime))
                        {
                            System.DateTime statusDate = (System.DateTime)doc.StatusDate;

                            value = Galnevik.MSProjectHelper.TimescaledDataAdapter.Read((System.DateTime)assn.Start, statusDate,
                                PjTimescaleUnit.pjTimescaleDays, assn, PjAssignmentTimescaledData.pjAssignmentTimescaledWork);

                            if (value == null) value = 0;
                        }
                        else
                        {
                            value = 0;
                        }

                        TaskHelper.SetFieldValue(task, fieldId, value);
                    }
                    else
                    {
                        object value = getAssignmentValue(assn, col.AssignmentDataType);
                        // Text fields receive the number formatted with ToString in the current
                        // culture, e.g. 8.5 becomes "8.5".
                        if (TaskHelper.GetFieldType(fieldId) == FieldDataTypeEnum.Text)
                        {
                            value = value.ToString();
                        }
                        TaskHelper.SetFieldValue(task, fieldId, value);
                    }
                }
                else
                {
                    // Task-to-assignment: a task field reading 0 counts as empty and is filled
                    // from the assignment; any other value is written into the assignment.
                    double fieldValue = getFieldDoubleValue(task, fieldId);

                    if (fieldValue == 0)
                    {
                        double value = getAssignmentValue(assn, col.AssignmentDataType);
                        if (TaskHelper.GetFieldType(fieldId) == FieldDataTypeEnum.Text)
                        {
                            TaskHelper.SetFieldValue(task, fieldId, value.ToString());
                        }
                        else
                        {
                            TaskHelper.SetFieldValue(task, fieldId, value);
                        }
                        // Warns only when a nonzero value was copied into the empty field: with
                        // field 0 and assignment 16, the field becomes 16 and WarningZeroCol is
                        // logged; with assignment 0, the field gets 0 silently.
                        if (value != 0)
                        {
                            log.TraceEvent(RCEvents.WarningZeroCol, col.Title, task.Name, assn.ResourceName, task.ID);
                        }
                    }
                    else
                    {
                        setAssignmentValue(assn, col.AssignmentDataType, fieldValue);
                    }
                }
            }
            catch (InvalidTaskFieldException ex)
            {
                log.TraceException(ex);
            }
            catch (SetTaskFieldException ex)
            {
                log.TraceException(ex);
            }
        }

        private static double getFieldDoubleValue(Task task, PjField colField)
        {
            object fieldValue = TaskHelper.GetFieldValue(task, colField);
            if (fieldValue.GetType() == typeof(string) || TaskHelper.GetFieldType(colField) == FieldDataTypeEnum.Text)
            {
                return Common.ToDouble((string)fieldValue);
            }

            return (double)fieldValue;
        }

        /// <summary>
        /// Maps work-like data types to assignment fields; any other type, Work included, falls
        /// back to pjAssignmentWork.
        /// </summary>
        private static PjAssignmentField assnDataTypeToWorkField(AssignmentDataTypes type) {
            switch (type)
            {
                case (AssignmentDataTypes.ActualWork):
                    return PjAssignmentField.pjAssignmentActualWork;
                case (AssignmentDataTypes.BaselineWork):
                    return PjAssignmentField.pjAssignmentBaselineWork;
                case (AssignmentDataTypes.PctWorkComplete):
                    return PjAssignmentField.pjAssignmentPercentWorkComplete;
                default:
                    return PjAssignmentField.pjAssignmentWork;
            }
        }

        /// <summary>
        /// Maps cost data types; any other type, Cost included, falls back to pjAssignmentCost.
        /// </summary>
        private static PjAssignmentField assnDataTypeToCostField(AssignmentDataTypes type) {
            switch (type)
            {
                case (AssignmentDataTypes.ActualCost):
                    return PjAssignmentField.pjAssignmentActualCost;
                case (AssignmentDataTypes.BaselineCost):
                    return PjAssignmentField.pjAssignmentBaselineCost;
                default:
                    return PjAssignmentField.pjAssignmentCost;
            }
        }

        /// <summary>
        /// Writes back only Work, ActualWork, BaselineWork, BaselineCost and PctWorkComplete,
        /// leaving the assignment unchanged for other types. Work values go through
        /// DefaultWorkUnitsToMinutes before writing, mirroring the conversion in
        /// getAssignmentValue.
        /// </summary>
        private static void setAssignmentValue(Assignment assn, AssignmentDataTypes dataType, double value)
        {
            if (dataType == AssignmentDataTypes.Work || dataType == AssignmentDataTypes.ActualWork 
                || dataType == AssignmentDataTypes.BaselineWork)
            {
                value = ApplicationHelper.DefaultWorkUnitsToMinutes(value, PBApp.MSPApp.ActiveProject);
                AssignmentHelper.SetFieldValue(assn, assnDataTypeToWorkField(dataType), value);
            }
            else if (dataType == AssignmentDataTypes.BaselineCost)
            {
                AssignmentHelper.SetFieldValue(assn, assnDataTypeToCostField(dataType), value);
            }
            else if (dataType == AssignmentDataTypes.PctWorkComplete) {
                AssignmentHelper.SetFieldValue(assn, assnDataTypeToWorkField(dataType), value);
            }
        }

        /// <summary>
        /// Work types pass the raw field value through MinutesToDefaultWorkUnits for the
        /// assignment's resource type. PctWorkComplete is read as a short and widened to double.
        /// Every other type, MaterialLabel and WorkUntilStatusDate included, reads a cost field
        /// through assnDataTypeToCostField.
        /// </summary>
        private static double getAssignmentValue(Assignment assn, AssignmentDataTypes dataType)
        {
            if (dataType == AssignmentDataTypes.Work || dataType == AssignmentDataTypes.ActualWork 
                || dataType == AssignmentDataTypes.BaselineWork)
            {
                double value = (double)AssignmentHelper.GetFieldValue(assn, assnDataTypeToWorkField(dataType));
                return ApplicationHelper.MinutesToDefaultWorkUnits(value, PBApp.MSPApp.ActiveProject, assn.ResourceType);
            }
            else if (dataType == AssignmentDataTypes.PctWorkComplete) {
                return (short)AssignmentHelper.GetFieldValue(assn, assnDataTypeToWorkField(dataType));
            }
            else
            {
                return (double)AssignmentHelper.GetFieldValue(assn, assnDataTypeToCostField(dataType));
            }
        }
    }
}
