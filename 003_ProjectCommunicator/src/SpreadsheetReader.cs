/*
 * Converts a workbook whose layout is marked by named ranges into an ExchangeDocument.
 * SpreadsheetToDocument reads resources from a separately named resource sheet, then the schema
 * name, field columns, timescaled columns, tasks, their assignments, new assignments and detail
 * subtasks from the single task sheet. Column layouts are read once into static dictionaries keyed
 * by column number, and getRowFields and getRowTimescaledData apply them to each task, assignment
 * or resource row. Several range names end in a number after the last backslash, which becomes a
 * field type, period dimension or data type code. SpreadsheetToDocument must run first, because
 * the private helpers read the static worksheets and dictionaries it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExchangeDocument;
using ProjectCommunicator.ExchangeSchema;
using Galnevik.SpreadsheetInterop;
using System.Xml;
using Cell = Galnevik.SpreadsheetInterop.Cell;
using FieldInfo = ProjectCommunicator.ExchangeDocument.FieldInfo;

namespace ProjectCommunicator
{
    public class SpreadsheetReader : SpreadsheetManager
    {
        /// <summary>
        /// Worksheets of the current conversion, shared with the helpers instead of being passed to
        /// them; getAssignments and getNewAssignments read taskWs directly.
        /// </summary>
        private static Worksheet taskWs, resWs;
        /// <summary>
        /// Task field columns, used for task, assignment, new assignment and detail task rows
        /// alike.
        /// </summary>
        private static Dictionary<uint, FieldDataDesc> taskFieldColumnsDesc;
        /// <summary>
        /// Resource field columns; only assigned inside getResourceData.
        /// </summary>
        private static Dictionary<uint, FieldDataDesc> resFieldColumnsDesc;
        /// <summary>
        /// Reported timescaled columns; stays an empty dictionary when the period dates or reported
        /// titles range is missing.
        /// </summary>
        private static Dictionary<uint, TimescaledDataDesc> reportedDataColumnsDesc;
        private static Dictionary<uint, TimescaledDataDesc> requestedDataColumnsDesc;

        /// <summary>
        /// Missing ranges are skipped rather than reported: without the task ids range the document
        /// has no tasks, and TimescaledArea is assigned even when it is null.
        /// </summary>
        public static ExchangeDocument.ExchangeDocument SpreadsheetToDocument(Workbook wb)
        {
            ExchangeDocument.ExchangeDocument doc = new ExchangeDocument.ExchangeDocument();

            // Resources are read before taskWs is set and do not depend on the task sheet; resWs
            // must be assigned here because getResourceData reads the static field.
            resWs = wb.Worksheets["Ресурсы"];
            if (resWs != null)
                doc.ResourceData = getResourceData(resWs);

            taskWs = wb.SingleWorksheet;

            // Reset per call so that, when the timescale ranges are absent, the row readers get
            // empty dictionaries and add no timescaled entries instead of reusing columns from an
            // earlier conversion.
            taskFieldColumnsDesc = new Dictionary<uint, FieldDataDesc>();
            reportedDataColumnsDesc = new Dictionary<uint, TimescaledDataDesc>();
            requestedDataColumnsDesc = new Dictionary<uint, TimescaledDataDesc>();

            // Matched by prefix, so the first range whose name starts with rangeSchemaName wins;
            // only its first cell is read, and only a string value is taken.
            NamedRange schemaNameRange = taskWs.NamedRanges.FirstOrDefault(n => n.Name.StartsWith(rangeSchemaName));
            if (schemaNameRange != null)
            {
                CellAddress schemaNameValueAddr = schemaNameRange.Cells.Cast<CellAddress>().FirstOrDefault();
                if (schemaNameValueAddr != null)
                {
                    CellData cd = taskWs.GetCellValue(schemaNameValueAddr.Row, schemaNameValueAddr.Col);
                    if (cd != null && (cd.Type == CellData.Types.String_Inline || cd.Type == CellData.Types.String_String))
                        doc.SchemaName = ((CellDataString)cd).Value;
                }
            }

            taskFieldColumnsDesc = getFieldColumnsDesc(taskWs, rangeTaskFieldsArea);

            // These three are found by prefix because their full names carry a numeric suffix that
            // getRowTimescalesDesc and getTSDAreaInfo parse.
            NamedRange tsdRowsRange = getNamedRange(rangePeriodDates, taskWs);
            NamedRange reportedDataTitlesRange = getNamedRange(rangeReportedDataTitles, taskWs);
            NamedRange requestedDataTitlesRange = getNamedRange(rangeRequestedDataTitles, taskWs);

            // A titles range is only usable together with the period dates range, since each title
            // column takes its period start from a date cell.
            if (reportedDataTitlesRange != null && tsdRowsRange != null)
                reportedDataColumnsDesc = getRowTimescalesDesc(tsdRowsRange, reportedDataTitlesRange, taskWs);
            if (requestedDataTitlesRange != null && tsdRowsRange != null)
                requestedDataColumnsDesc = getRowTimescalesDesc(tsdRowsRange, requestedDataTitlesRange, taskWs);

            doc.TimescaledArea = getTSDAreaInfo(tsdRowsRange, reportedDataTitlesRange, requestedDataTitlesRange, taskWs);

            // Exact-name lookups through the indexer, unlike the prefix lookups above; the code
            // treats a null result as the range being absent.
            NamedRange taskIdsRange = taskWs.NamedRanges[rangeTaskIds];
            NamedRange allAssnIdsRange = taskWs.NamedRanges[rangeAssnIds];
            IEnumerable<CellAddress> allAssnIdsAddrs = null;
            // Kept as a lazy sequence and scanned afresh for every task below.
            if (allAssnIdsRange != null)
                allAssnIdsAddrs = allAssnIdsRange.Cells.Cast<CellAddress>();

            if (taskIdsRange != null)
            {
                List<TaskDataDesc> taskIdsData = new List<TaskDataDesc>();
                // First pass: collect each task id cell and the assignment id cells that follow
                // it, before any document objects are built.
                foreach (CellAddress taskIdAddr in taskIdsRange.Cells)
                {
                    Cell taskIdCell = taskWs.GetCell(taskIdAddr.Row, taskIdAddr.Col);
                    CellData taskIdCellData = taskIdCell != null ? taskIdCell.Content.Value : null;
                    // Only cells holding a number count as task ids; text, empty and missing cells
                    // are skipped.
                    if (taskIdCellData != null && taskIdCellData.Type == CellData.Types.Number)
                    {
                        TaskDataDesc tdd = new TaskDataDesc(taskIdCell);
                        taskIdsData.Add(tdd);
                        if (allAssnIdsAddrs != null)
                        {
                            // Assignment ids are the run of numeric cells after the task row, in
                            // range order, ending at the first empty or non-numeric cell. For a
                            // task in row 10 with assignment id cells in rows 11 and 12 holding
                            // numbers and row 13 empty, rows 11 and 12 become its assignments;
                            // this relies on the range cells being ordered by row.
                            foreach (CellAddress assnIdAddr in allAssnIdsAddrs.SkipWhile(a => a.Row <= taskIdAddr.Row))
                            {
                                Cell assnIdCell = taskWs.GetCell(assnIdAddr.Row, assnIdAddr.Col);
                                CellData assnIdCellData = assnIdCell != null ? assnIdCell.Content.Value : null;
                                if (assnIdCellData == null || assnIdCellData.Type != CellData.Types.Number)
                                    break;
                                tdd.AssnIds.Add(assnIdCell);
                            }
                        }
                    }
                }

                foreach (TaskDataDesc tID in taskIdsData)
                {
                    // The cast cannot fail because the first pass kept only numeric cells; a
                    // fractional value is truncated toward zero.
                    int id = (int)((CellDataNumeric)tID.TaskId.Content.Value).Value;

                    TaskInfo taskInfo = new TaskInfo(id);
                    doc.Tasks.Add(taskInfo);

                    // Task fields come from the task's own row, one FieldInfo per described
                    // column.
                    taskInfo.Fields.AddRange(getRowFields(tID.TaskId.Row, taskFieldColumnsDesc, taskWs));

                    // Without an assignment ids range AssnIds is always empty, so the assignments
                    // list stays empty.
                    if (allAssnIdsRange != null)
                        taskInfo.Assignments.AddRange(getAssignments(tID.AssnIds));
                    // XmlConvert formats the id without culture settings, so id 42 always yields
                    // the name NewAssignmentNames\42.
                    NamedRange taskNewAssnsRange = taskWs.NamedRanges[@"NewAssignmentNames\" + XmlConvert.ToString(id)];
                    if (taskNewAssnsRange != null)
                    {
                        taskInfo.NewAssignments = new NewAssignmentsInfo();
                        taskInfo.NewAssignments.Assignments.AddRange(getNewAssignments(taskNewAssnsRange));
                    }

                    // Detail subtasks of this task are listed by name in a range named after the
                    // task id.
                    NamedRange taskDet = taskWs.NamedRanges[@"DetTaskNames\" + XmlConvert.ToString(id)];
                    if (taskDet != null)
                    {
                        taskInfo.Detalization = new DetalizationInfo();
                        List<OutlineCreator.TaskOutlineInfo> toiList = new List<OutlineCreator.TaskOutlineInfo>();
                        // One-based position of the cell in the detail range, used to find each
                        // subtask's own new assignment range.
                        int subtaskCounter = 1;
                        foreach (CellAddress taskNameAddr in taskDet.Cells)
                        {
                            string taskName = string.Empty;
                            CellData cd = taskWs.GetCellValue(taskNameAddr.Row, taskNameAddr.Col);
                            if (cd != null && (cd.Type == CellData.Types.String_Inline || cd.Type == CellData.Types.String_String))
                            {
                                taskName = ((CellDataString)cd).Value;
                            }

                            // Cells without a non-empty string add no subtask, but subtaskCounter
                            // still advances at the end of the loop.
                            if (!string.IsNullOrEmpty(taskName))
                            {
                                // The name is passed by ref, so the TaskInfo below gets the name
                                // as RemoveOutineSymbols leaves it, and the returned number is
                                // kept as OutlineSymbolsCount.
                                int outlineLevel = OutlineCreator.RemoveOutineSymbols(ref taskName);
                                TaskInfo detTaskInfo = new TaskInfo(taskName);
                                taskInfo.Detalization.Tasks.Add(detTaskInfo);

                                // Detail tasks reuse the task field columns on their own row.
                                detTaskInfo.Fields.AddRange(getRowFields(taskNameAddr.Row, taskFieldColumnsDesc, taskWs));

                                OutlineCreator.TaskOutlineInfo toi = new OutlineCreator.TaskOutlineInfo();
                                toi.Task = detTaskInfo;
                                toi.OutlineSymbolsCount = outlineLevel;
                                toiList.Add(toi);

                                // Numbered by cell position, not by count of named subtasks: if
                                // the first cell of task 42's range is empty and the second holds
                                // a name, that subtask reads NewAssignmentNames\42\2.
                                NamedRange subtaskNewAssnsRange = taskWs.NamedRanges[@"NewAssignmentNames\" + XmlConvert.ToString(id) + @"\" + subtaskCounter];
                                if (subtaskNewAssnsRange != null)
                                {
                                    detTaskInfo.NewAssignments = new NewAssignmentsInfo();
                                    detTaskInfo.NewAssignments.Assignments.AddRange(getNewAssignments(subtaskNewAssnsRange));
                                }
                            }
                            subtaskCounter++;
                        }
                        // Called once per task, after every subtask of the range has been
                        // collected in range order.
                        OutlineCreator.SetOutline(toiList);
                    }
                }

            }

            return doc;
        }

        /// <summary>
        /// Builds existing resources from numeric id cells and new resources from name cells, both
        /// reading fields through the resource field columns.
        /// </summary>
        private static ResourceDataInfo getResourceData(Worksheet ws)
        {
            ResourceDataInfo resDataInfo = new ResourceDataInfo();
            resFieldColumnsDesc = getFieldColumnsDesc(resWs, rangeResFieldsArea);
            NamedRange resIdsRange = resWs.NamedRanges[rangeResIds];

            if (resIdsRange != null)
                foreach (CellAddress resIdAddr in resIdsRange.Cells)
                {
                    // resID stays 0 for empty or non-numeric cells, and the check below keeps only
                    // positive ids, so zero and negative ids are skipped too.
                    int resID = 0;
                    CellData resIdData = resWs.GetCellValue(resIdAddr.Row, resIdAddr.Col);
                    if (resIdData != null)
                        if (resIdData.Type == CellData.Types.Number)
                            resID = (int)((CellDataNumeric)resIdData).Value;
                    if (resID > 0)
                    {
                        ResourceInfo resInfo = new ResourceInfo();
                        resInfo.ID = resID;
                        resDataInfo.Resources.Add(resInfo);
                        resInfo.Fields.AddRange(getRowFields(resIdAddr.Row, resFieldColumnsDesc, resWs));
                    }
                }

            string resName;
            // NewResources is created whenever this range exists, even when none of its cells hold
            // a name.
            NamedRange newResNamesRange = resWs.NamedRanges[rangeNewResources];
            if (newResNamesRange != null)
            {
                resDataInfo.NewResources = new NewResourcesInfo();
                foreach (CellAddress resNameAddr in newResNamesRange.Cells)
                {
                    resName = null;
                    CellData resNameData = resWs.GetCellValue(resNameAddr.Row, resNameAddr.Col);
                    if (resNameData != null)
                        if (resNameData.Type == CellData.Types.String_Inline || resNameData.Type == CellData.Types.String_String)
                            resName = ((CellDataString)resNameData).Value;
                    // Null or empty names, including non-string cells, add no resource.
                    if (!string.IsNullOrEmpty(resName))
                    {
                        ResourceInfo resInfo = new ResourceInfo();
                        resInfo.Name = resName;
                        resDataInfo.NewResources.Resources.Add(resInfo);
                        resInfo.Fields.AddRange(getRowFields(resNameAddr.Row, resFieldColumnsDesc, resWs));
                    }
                }
            }

            return resDataInfo;
        }

        ///<summary>
        ///Возвращает функцию описывающую колонки с данными полей. 
        ///В функции ключ - номер колонки, значение структура с описанием алиаса поля и собственного типа поля.
        ///</summary>
        private static Dictionary<uint, FieldDataDesc> getFieldColumnsDesc(Worksheet ws, string rangeName)
        {
            // Returns column number to alias and PjField type, with entries added in ascending
            // column order.
            Dictionary<uint, FieldDataDesc> fieldColumnsDesc = new Dictionary<uint, FieldDataDesc>();

            List<KeyValuePair<uint, FieldDataDesc>> fieldColumns = new List<KeyValuePair<uint, FieldDataDesc>>();
            // Each matching range names one field: the text after its last backslash is the
            // numeric field type, and its first cell holds the alias.
            foreach (NamedRange rangeFields in ws.NamedRanges.Where(n => n.Name.StartsWith(rangeName)))
            {
                int separatorPos = rangeFields.Name.LastIndexOf(@"\");
                if (separatorPos != -1)
                {
                    int fieldType = -1;
                    CellAddress fieldAliasAddr = rangeFields.Cells.Cast<CellAddress>().FirstOrDefault();
                    // For a range named prefix\12 whose first cell is in column 7 and holds a
                    // string alias, column 7 maps to that alias with field type (PjField)12. Names
                    // without a backslash or with a non-integer suffix are skipped.
                    if (fieldAliasAddr != null && int.TryParse(rangeFields.Name.Substring(separatorPos + 1), out fieldType))
                    {
                        CellData cd = ws.GetCellValue(fieldAliasAddr.Row, fieldAliasAddr.Col);
                        if (cd != null && (cd.Type == CellData.Types.String_Inline || cd.Type == CellData.Types.String_String))
                        {
                            string fieldAlias = ((CellDataString)cd).Value;
                            // The key is the alias cell's column, so field values are read from
                            // that same column on every data row.
                            fieldColumns.Add(new KeyValuePair<uint, FieldDataDesc>(fieldAliasAddr.Col, new FieldDataDesc(fieldAlias, (PjField)fieldType)));
                        }
                    }
                }
            }
            // Two field ranges whose alias cells share a column make Dictionary.Add throw an
            // ArgumentException.
            foreach (KeyValuePair<uint, FieldDataDesc> kvp in fieldColumns.OrderBy(kvp => kvp.Key))
                fieldColumnsDesc.Add(kvp.Key, kvp.Value);
            return fieldColumnsDesc;
        }

        /// <summary>
        /// When several ranges share the prefix, the first in NamedRanges order is returned; null
        /// when none matches.
        /// </summary>
        private static NamedRange getNamedRange(string namePart, Worksheet ws)
        {
            return ws.NamedRanges.FirstOrDefault(n => n.Name.StartsWith(namePart));
        }

        /// <summary>
        /// Every cell passed here was checked as numeric when collected, so the cast below holds.
        /// </summary>
        private static IEnumerable<AssignmentInfo> getAssignments(IEnumerable<Cell> assnIdsCells)
        {
            List<AssignmentInfo> assignmentsList = new List<AssignmentInfo>();
            foreach (Cell assnIdCell in assnIdsCells)
            {
                int assignmentID = (int)((CellDataNumeric)assnIdCell.Content.Value).Value;
                AssignmentInfo assignmentInfo = new AssignmentInfo(assignmentID);
                assignmentsList.Add(assignmentInfo);
                // Assignment rows share the task field columns.
                assignmentInfo.Fields.AddRange(getRowFields(assnIdCell.Row, taskFieldColumnsDesc, taskWs));

                // Reported entries are added before requested ones; each list has one entry per
                // described column, even where the cell is empty.
                assignmentInfo.TimescaledData.AddRange(getRowTimescaledData(assnIdCell.Row, reportedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Reported, taskWs));
                assignmentInfo.TimescaledData.AddRange(getRowTimescaledData(assnIdCell.Row, requestedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Requested, taskWs));
            }
            return assignmentsList;
        }

        /// <summary>
        /// Builds assignments identified by name rather than id, reading the same columns as
        /// getAssignments from each name's row.
        /// </summary>
        private static IEnumerable<AssignmentInfo> getNewAssignments(NamedRange assnNames)
        {
            List<AssignmentInfo> assignmentsList = new List<AssignmentInfo>();

            if (assnNames != null)
                foreach (CellAddress assnNameAddr in assnNames.Cells)
                {
                    string assnName = string.Empty;
                    CellData cd = taskWs.GetCellValue(assnNameAddr.Row, assnNameAddr.Col);
                    if (cd != null && (cd.Type == CellData.Types.String_Inline || cd.Type == CellData.Types.String_String))
                    {
                        assnName = ((CellDataString)cd).Value;
                    }

                    // Cells without a non-empty string value produce no assignment.
                    if (!string.IsNullOrEmpty(assnName))
                    {
                        AssignmentInfo assignmentInfo = new AssignmentInfo(assnName);
                        assignmentsList.Add(assignmentInfo);

                        assignmentInfo.Fields.AddRange(getRowFields(assnNameAddr.Row, taskFieldColumnsDesc, taskWs));
                        assignmentInfo.TimescaledData.AddRange(getRowTimescaledData(assnNameAddr.Row, reportedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Reported, taskWs));
                        assignmentInfo.TimescaledData.AddRange(getRowTimescaledData(assnNameAddr.Row, requestedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Requested, taskWs));
                    }
                }

            return assignmentsList;
        }

        /// <summary>
        /// Returns null unless the period dates suffix parses and at least one titles suffix
        /// parses; the titles suffixes become the reported and requested data types.
        /// </summary>
        private static TSDAreaInfo getTSDAreaInfo(NamedRange periodDates, NamedRange reportedTitles, NamedRange requestedTitles, Worksheet ws)
        {
            TSDAreaInfo tsdAreaInfo = null;

            // int.TryParse sets its out value to 0 on failure, so the explicit reset keeps -1 as
            // the marker for a missing or unparsable suffix.
            int tsdRowID = -1;
            if (periodDates != null)
            {
                int rowPointPos = periodDates.Name.LastIndexOf(@"\");
                if (rowPointPos != -1 && !int.TryParse(periodDates.Name.Substring(rowPointPos + 1), out tsdRowID))
                    tsdRowID = -1;
            }

            int reportedDataTitleRowID = -1;
            if (reportedTitles != null)
            {
                int reportedTitlesPos = reportedTitles.Name.LastIndexOf(@"\");
                if (reportedTitlesPos != -1 && !int.TryParse(reportedTitles.Name.Substring(reportedTitlesPos + 1), out reportedDataTitleRowID))
                    reportedDataTitleRowID = -1;
            }

            int requestedDataTitleRowID = -1;
            if (requestedTitles != null)
            {
                int requestedTitlesPos = requestedTitles.Name.LastIndexOf(@"\");
                if (requestedTitlesPos != -1 && !int.TryParse(requestedTitles.Name.Substring(requestedTitlesPos + 1), out requestedDataTitleRowID))
                    requestedDataTitleRowID = -1;
            }

            // The period suffix is only checked for presence here; its value is not stored in
            // TSDAreaInfo.
            if (tsdRowID != -1)
                if (reportedDataTitleRowID != -1 || requestedDataTitleRowID != -1)
                {
                    tsdAreaInfo = new TSDAreaInfo();
                    if (reportedDataTitleRowID != -1)
                        tsdAreaInfo.ReportedDataType = (ReportedTimescaledDataTypes)reportedDataTitleRowID;
                    if (requestedDataTitleRowID != -1)
                        tsdAreaInfo.RequestedDataType = (RequestedTimescaledDataTypes)requestedDataTitleRowID;
                }
            return tsdAreaInfo;
        }

        ///<summary>
        ///Возвращает функцию описывающую колонки с данными по таймшкале. 
        ///В функции ключ - номер колонки, значение структура.
        ///</summary>
        private static Dictionary<uint, TimescaledDataDesc> getRowTimescalesDesc(NamedRange periodDates, NamedRange dataTitles, Worksheet ws)
        {
            Dictionary<uint, TimescaledDataDesc> dataColumnsDesc = new Dictionary<uint, TimescaledDataDesc>();

            // Same suffix parsing as in getTSDAreaInfo, with -1 for a missing range, missing
            // backslash or non-integer suffix.
            int tsdRowID = -1;
            if (periodDates != null)
            {
                int rowPointPos = periodDates.Name.LastIndexOf(@"\");
                if (rowPointPos != -1 && !int.TryParse(periodDates.Name.Substring(rowPointPos + 1), out tsdRowID))
                    tsdRowID = -1;
            }

            int dataTitleRowID = -1;
            if (dataTitles != null)
            {
                int reportedTitlesPos = dataTitles.Name.LastIndexOf(@"\");
                if (reportedTitlesPos != -1 && !int.TryParse(dataTitles.Name.Substring(reportedTitlesPos + 1), out dataTitleRowID))
                    dataTitleRowID = -1;
            }

            // Both suffixes are needed; otherwise the dictionary is returned empty.
            if (dataTitleRowID != -1 && tsdRowID != -1)
                foreach (CellAddress dataTitle in dataTitles.Cells)
                {
                    // For each title column, the period date is taken from the closest period-date
                    // cell at or to the left of that column, so one date cell spans all the title
                    // columns up to the next date. For example, with dates in columns 5 and 9,
                    // title columns 5 to 8 get the date from column 5. A title with no date cell
                    // at or left of it gets null and is skipped.
                    CellAddress tsdPeriodAddr = periodDates.Cells.Cast<CellAddress>()
                        .LastOrDefault(a => a.Col <= dataTitle.Col);
                    if (tsdPeriodAddr != null)
                    {
                        CellData tsdPeriodData = ws.GetCellValue(tsdPeriodAddr.Row, tsdPeriodAddr.Col);
                        // Only date cells give a period start; a title column above a non-date
                        // cell gets no entry.
                        if (tsdPeriodData != null)
                            if (tsdPeriodData.Type == CellData.Types.DateTime)
                            {
                                // The period range suffix becomes PeriodDimension and the titles
                                // range suffix becomes DataType; both are the same for every
                                // column of this range pair.
                                TimescaledDataDesc tsdDesc = new TimescaledDataDesc(((CellDataDate)tsdPeriodData).Value, tsdRowID, dataTitleRowID);
                                // A title column appearing twice in the range would make Add throw
                                // an ArgumentException.
                                dataColumnsDesc.Add(dataTitle.Col, tsdDesc);
                            }
                    }
                }

            return dataColumnsDesc;
        }

        /// <summary>
        /// Returns one entry per described column for the given row, each carrying its period start
        /// and dimension; the array length equals the dictionary count.
        /// </summary>
        private static TimescaledDataInfo[] getRowTimescaledData(uint row, Dictionary<uint, TimescaledDataDesc> dataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes tsdType, Worksheet ws)
        {
            TimescaledDataInfo[] tsdInfoColl = new TimescaledDataInfo[dataColumnsDesc.Count];
            int tsdInfoCollCounter = 0;
            foreach (KeyValuePair<uint, TimescaledDataDesc> kvp in dataColumnsDesc)
            {
                uint tsdColumnID = kvp.Key;
                int tsdDataType = kvp.Value.DataType;
                TimescaledPeriodDimensions tsdDimension = (TimescaledPeriodDimensions)kvp.Value.PeriodDimension;
                DateTime periodStart = kvp.Value.PeriodStart;

                TimescaledDataInfo tsdInfo = null;
                // The requested kind decides which subclass wraps the period; both receive the
                // same TimePeriod.
                switch (tsdType)
                {
                    case TimescaledDataInfo.TimescaledDataTypes.Reported:
                        {
                            tsdInfo = new ReportedDataInfo(new TimePeriod(periodStart, tsdDimension));
                            break;
                        }
                    case TimescaledDataInfo.TimescaledDataTypes.Requested:
                        {
                            tsdInfo = new RequestedDataInfo(new TimePeriod(periodStart, tsdDimension));
                            break;
                        }
                }
                // Only numeric cells set Value; empty or non-numeric cells leave the entry in the
                // array without a value assigned here.
                CellData tsdCell = ws.GetCellValue(row, tsdColumnID);
                if (tsdCell != null)
                    if (tsdCell.Type == CellData.Types.Number)
                        tsdInfo.Value = (double)((CellDataNumeric)tsdCell).Value;

                tsdInfoColl[tsdInfoCollCounter] = tsdInfo;
                tsdInfoCollCounter++;
            }
            return tsdInfoColl;
        }

        /// <summary>
        /// Returns one FieldInfo per described column in the order the dictionary is enumerated, so
        /// empty cells still yield an entry with a null value.
        /// </summary>
        private static FieldInfo[] getRowFields(uint row, Dictionary<uint, FieldDataDesc> fieldColumnsDesc, Worksheet ws)
        {
            FieldInfo[] fCollection = new FieldInfo[fieldColumnsDesc.Count];
            int counter = 0;
            foreach (KeyValuePair<uint, FieldDataDesc> f in fieldColumnsDesc)
            {
                uint fieldColID = f.Key;
                string fieldAlias = f.Value.Alias;
                PjField fieldType = f.Value.NativeType;

                CellData fieldData = ws.GetCellValue(row, fieldColID);
                object fieldValue = null;
                if (fieldData != null)
                {
                    // The value is read through reflection on the runtime type's Value property,
                    // so string, numeric and date cells are handled alike; a type without such a
                    // property leaves the value null.
                    PropertyInfo valuePropInfo = fieldData.GetType().GetProperty("Value");
                    if (valuePropInfo != null)
                        fieldValue = valuePropInfo.GetValue(fieldData, null);
                }

                FieldInfo fieldInfo = new FieldInfo(fieldAlias, fieldValue, fieldType);
                fCollection[counter] = fieldInfo;
                counter++;
            }
            return fCollection;
        }

        /// <summary>
        /// Pairs a task id cell with the assignment id cells found beneath it during the first pass
        /// of SpreadsheetToDocument.
        /// </summary>
        public class TaskDataDesc
        {
            public TaskDataDesc(Cell taskId)
            {
                TaskId = taskId;
            }

            public Cell TaskId { get; set; }
            /// <summary>
            /// Exposed only as a getter, so callers add to this list rather than replace it.
            /// </summary>
            private List<Cell> assnIds = new List<Cell>();
            public List<Cell> AssnIds { get { return assnIds; } }
        }

        /// <summary>
        /// Describes one timescaled column: its period start comes from a date cell, while
        /// PeriodDimension and DataType come from the numeric range name suffixes.
        /// </summary>
        private class TimescaledDataDesc
        {
            public TimescaledDataDesc(DateTime periodStart, int periodDimension, int dataType)
            {
                PeriodStart = periodStart;
                PeriodDimension = periodDimension;
                DataType = dataType;
            }

            public DateTime PeriodStart { get; set; }
            public int PeriodDimension { get; set; }
            public int DataType { get; set; }
        }

        /// <summary>
        /// Describes one field column: the alias read from the column's alias cell and the field
        /// type parsed from the range name.
        /// </summary>
        private class FieldDataDesc
        {
            public FieldDataDesc(string alias, PjField nativeType)
            {
                Alias = alias;
                NativeType = nativeType;
            }

            public string Alias { get; set; }
            public PjField NativeType { get; set; }
        }
    }
}
