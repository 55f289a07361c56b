/*
 * Reads a workbook laid out with named ranges into an ExchangeDocument, taking document properties
 * from custom XML and core properties, resources from a resource sheet, and tasks, assignments,
 * new assignments and detail tasks from the single task sheet. Column layouts come first: named
 * ranges whose names end in a backslash and a number are turned into per-column maps of fields and
 * timescaled periods. These maps are kept in instance fields, and every data row is read through
 * them. readSpreadsheet must set taskWs and the task-sheet maps before getAssignments and
 * getNewAssignments run, because those two methods read instance state rather than parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Galnevik.SpreadsheetInterop;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Schema;
using PjField = Microsoft.Office.Interop.MSProject.PjField;

namespace ProjectCommunicator.ExcelExchange
{
   /// <summary>
   /// Each instance holds the sheets and column maps of one workbook, and SpreadsheetToDocument
   /// creates a fresh instance for every read, so no map carries over between workbooks.
   /// </summary>
   public class SpreadsheetReader : SpreadsheetManager
   {
      /// <summary>
      /// taskWs is the workbook's single worksheet and resWs is the sheet named by
      /// TxtExcel.SSWriter_ResourceSheet; when either is null, the matching part of the document is
      /// left at its defaults.
      /// </summary>
      private Worksheet taskWs, resWs;
      /// <summary>
      /// Maps are keyed by sheet column index and are applied unchanged to every row read from the
      /// same sheet; the resource map is filled in getResourceData, the others in readSpreadsheet.
      /// </summary>
      private Dictionary<uint, FieldDataDesc> taskFieldColumnsDesc;
      private Dictionary<uint, FieldDataDesc> resFieldColumnsDesc;
      private Dictionary<uint, TimescaledDataDesc> reportedDataColumnsDesc;
      private Dictionary<uint, TimescaledDataDesc> requestedDataColumnsDesc;

      /// <summary>
      /// Keeps the cells themselves rather than their values, so the second pass in readSpreadsheet
      /// and getAssignments can reread both the numeric ID and the row number from each cell.
      /// </summary>
      private class TaskDataDesc
      {
         public TaskDataDesc(Cell taskId)
         {
            TaskId = taskId;
         }

         public Cell TaskId { get; set; }

         private List<Cell> assnIds = new List<Cell>();
         public List<Cell> AssnIds { get { return assnIds; } }
      }

      /// <summary>
      /// Holds raw integers parsed from range-name suffixes; they are cast to the period and
      /// data-type enums only when getRowTimescaledData builds row values.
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

      /// <summary>
      /// Each call creates a new reader, so the instance fields start empty for every workbook.
      /// </summary>
      public static ExchangeDocument SpreadsheetToDocument(Workbook wb)
      {
         SpreadsheetReader reader = new SpreadsheetReader();
         return reader.readSpreadsheet(wb);
      }

      /// <summary>
      /// Uses the first custom XML part whose root element is named DocumentProperties and takes
      /// the text of that root's first child as the document GUID; new Guid throws FormatException
      /// when that text is not a GUID. Modified and ContentStatus are copied only when core
      /// properties exist, and otherwise keep their defaults.
      /// </summary>
      public static DocumentProperties GetDocumentProperties(Workbook wb)
      {
         List<XmlDocument> customXmlDocs = wb.CustomXmlDocs;
         XmlDocument docPropsDoc = customXmlDocs.FirstOrDefault(d => d.DocumentElement.Name == "DocumentProperties");

         DocumentProperties docProps = new DocumentProperties();

         if (docPropsDoc != null)
         {
            string guid = docPropsDoc.DocumentElement.FirstChild.InnerText;
            docProps.DocumentGuid = new Guid(guid);
         }

         if (wb.CoreProperties != null)
         {
            docProps.Modified = wb.CoreProperties.Modified;
            docProps.ContentStatus = wb.CoreProperties.ContentStatus;
         }

         return docProps;
      }

      /// <summary>
      /// Each named range that starts with rangeName and ends in a backslash plus a number
      /// describes one field column: the number becomes the native PjField, the text in the range's
      /// first cell becomes the alias, and that cell's column becomes the key. For example, a range
      /// ending in \12 whose first cell in column 5 holds "Cost" yields 5 → ("Cost", (PjField)12).
      /// A range is skipped if it has no backslash, no cells, a non-numeric suffix or a non-text
      /// header.
      /// </summary>
      private static Dictionary<uint, FieldDataDesc> getFieldColumnsDesc(Worksheet ws, string rangeName)
      {
         Dictionary<uint, FieldDataDesc> fieldColumnsDesc = new Dictionary<uint, FieldDataDesc>();
         var tmpResult = new List<KeyValuePair<uint, FieldDataDesc>>();
         foreach (NamedRange nr in ws.NamedRanges.Where(n => n.Name.StartsWith(rangeName)))
         {
            int i = nr.Name.LastIndexOf("\\");
            if (i == -1) continue;

            int nativeType = -1;
            CellAddress ca = nr.Cells.Cast<CellAddress>().FirstOrDefault();
            if (ca == null) continue;

            if (!int.TryParse(nr.Name.Substring(i + 1), out nativeType)) continue;

            CellData cd = ws.GetCellValue(ca.Row, ca.Col);
            if (cd.Type == CellData.Types.String || cd.Type == CellData.Types.SharedString)
            {
               string fieldAlias = ((CellDataString)cd).Value;
               tmpResult.Add(new KeyValuePair<uint, FieldDataDesc>(ca.Col, new FieldDataDesc(fieldAlias, (PjField)nativeType)));
            }
         }

         // Entries are added in ascending column order, and getRowFields walks this dictionary to
         // build each row's field array. Two ranges whose first cells share a column make Add
         // throw ArgumentException.
         foreach (var data in tmpResult.OrderBy(kvp => kvp.Key))
         {
            fieldColumnsDesc.Add(data.Key, data.Value);
         }
         return fieldColumnsDesc;
      }

      /// <summary>
      /// Matches by prefix, so when several ranges share the prefix only the first in NamedRanges
      /// order is used.
      /// </summary>
      private static NamedRange getNamedRange(string namePart, Worksheet ws)
      {
         return ws.NamedRanges.FirstOrDefault(n => n.Name.StartsWith(namePart));
      }

      /// <summary>
      /// Returns null unless a period dimension and at least one of the two data types could be
      /// read from the range-name suffixes. For example, with a period suffix of \2, a reported
      /// suffix of \1 and no requested range, the result has ReportedDataType set and
      /// RequestedDataType left at its default.
      /// </summary>
      private static TSDAreaInfo getTSDAreaInfo(NamedRange periodDates, NamedRange reportedTitles, NamedRange requestedTitles, Worksheet ws)
      {
         TSDAreaInfo tsdAreaInfo = null;

         int periodDimension = -1;
         if (periodDates != null)
         {
            int i = periodDates.Name.LastIndexOf("\\");
            // TryParse writes 0 when it fails, so the value is reset to keep -1 as the only
            // "absent" marker; when the name has no backslash, TryParse is never called and the
            // value stays -1.
            if (i != -1 && !int.TryParse(periodDates.Name.Substring(i + 1), out periodDimension))
            {
               periodDimension = -1;
            }
         }

         int reportedDataType = -1;
         if (reportedTitles != null)
         {
            int i = reportedTitles.Name.LastIndexOf("\\");
            if (i != -1 && !int.TryParse(reportedTitles.Name.Substring(i + 1), out reportedDataType))
            {
               reportedDataType = -1;
            }
         }

         int requestedDataType = -1;
         if (requestedTitles != null)
         {
            int i = requestedTitles.Name.LastIndexOf("\\");
            if (i != -1 && !int.TryParse(requestedTitles.Name.Substring(i + 1), out requestedDataType))
            {
               requestedDataType = -1;
            }
         }

         if (periodDimension != -1 && ((reportedDataType != -1) || (requestedDataType != -1)))
         {
            tsdAreaInfo = new TSDAreaInfo();
            if (reportedDataType != -1) tsdAreaInfo.ReportedDataType = (ReportedTimescaledDataTypes)reportedDataType;
            if (requestedDataType != -1) tsdAreaInfo.RequestedDataType = (RequestedTimescaledDataTypes)requestedDataType;
         }

         return tsdAreaInfo;
      }

      /// <summary>
      /// Uses the same suffix parsing as getTSDAreaInfo. If either suffix is missing or not a
      /// number, the result is an empty map and rows get no timescaled entries of this kind.
      /// </summary>
      private static Dictionary<uint, TimescaledDataDesc> getRowTimescalesDesc(NamedRange periodDates, NamedRange dataTitles, Worksheet ws)
      {
         Dictionary<uint, TimescaledDataDesc> dataColumnsDesc = new Dictionary<uint, TimescaledDataDesc>();

         int periodDimension = -1;
         if (periodDates != null)
         {
            int i = periodDates.Name.LastIndexOf("\\");
            if (i != -1 && !int.TryParse(periodDates.Name.Substring(i + 1), out periodDimension))
            {
               periodDimension = -1;
            }
         }

         int dataType = -1;
         if (dataTitles != null)
         {
            int i = dataTitles.Name.LastIndexOf("\\");
            if (i != -1 && !int.TryParse(dataTitles.Name.Substring(i + 1), out dataType))
            {
               dataType = -1;
            }
         }

         if (dataType != -1 && periodDimension != -1)
         {
            foreach (CellAddress dataTitle in dataTitles.Cells)
            {
               // Each data-title column takes the date from the nearest period-date cell at or to
               // the left of it, so one date cell spanning several columns covers all of its
               // titles. A title with no date cell at or left of it is skipped.
               CellAddress periodDate = periodDates.Cells.Cast<CellAddress>().LastOrDefault(a => a.Col <= dataTitle.Col);
               if (periodDate != null)
               {
                  // A nearest date cell that is empty or not a date drops the title column; the
                  // search does not fall back to an earlier date cell.
                  CellData cds = ws.GetCellValue(periodDate.Row, periodDate.Col);
                  if (cds != null && cds.Type == CellData.Types.Date)
                  {
                     TimescaledDataDesc tsd = new TimescaledDataDesc(((CellDataDate)cds).Value, periodDimension, dataType);
                     dataColumnsDesc.Add(dataTitle.Col, tsd);
                  }
               }
            }
         }
         return dataColumnsDesc;
      }

      /// <summary>
      /// Returns one entry per mapped column in the map's order, even for blank cells. Value is set
      /// only when the cell holds a number and otherwise keeps the value the constructor gives it.
      /// An empty map yields an empty array.
      /// </summary>
      private static TimescaledDataInfo[] getRowTimescaledData(uint row, Dictionary<uint, TimescaledDataDesc> dataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes tsdType, Worksheet ws)
      {
         TimescaledDataInfo[] tsds = new TimescaledDataInfo[dataColumnsDesc.Count];
         int i = 0;
         foreach (KeyValuePair<uint, TimescaledDataDesc> kvp in dataColumnsDesc)
         {
            uint col = kvp.Key;
            TimescaledPeriodDimensions periodDimension = (TimescaledPeriodDimensions)kvp.Value.PeriodDimension;
            DateTime periodStart = kvp.Value.PeriodStart;

            TimescaledDataInfo tsd = null;
            switch (tsdType)
            {
               case TimescaledDataInfo.TimescaledDataTypes.Reported:
                  tsd = new ReportedDataInfo(new TimePeriod(periodStart, periodDimension));
                  break;
               case TimescaledDataInfo.TimescaledDataTypes.Requested:
                  tsd = new RequestedDataInfo(new TimePeriod(periodStart, periodDimension));
                  break;
            }

            CellData cddat = ws.GetCellValue(row, col);
            if (cddat != null && cddat.Type == CellData.Types.Number)
            {
               tsd.Value = ((CellDataNumeric)cddat).Value;
            }

            tsds[i] = tsd;

            ++i;
         }
         return tsds;
      }

      /// <summary>
      /// Builds one FieldInfo per mapped column, in the map's order. The cell's value is read
      /// through reflection from whatever public Value property its CellData subtype has, so
      /// numbers, text and dates arrive boxed without a type switch. A missing cell, or a type
      /// without Value, gives a null field value.
      /// </summary>
      private static FieldInfo[] getRowFields(uint row, Dictionary<uint, FieldDataDesc> fieldColumnsDesc, Worksheet ws)
      {
         FieldInfo[] fields = new FieldInfo[fieldColumnsDesc.Count];
         int i = 0;
         foreach (KeyValuePair<uint, FieldDataDesc> kvp in fieldColumnsDesc)
         {
            uint col = kvp.Key;
            string fieldAlias = kvp.Value.Alias;
            PjField fieldId = kvp.Value.NativeType;

            CellData cd = ws.GetCellValue(row, col);
            object fieldValue = null;
            if (cd != null)
            {
               var pInfo = cd.GetType().GetProperty("Value");
               if (pInfo != null) fieldValue = pInfo.GetValue(cd, null);
            }

            FieldInfo fi = new FieldInfo(fieldAlias, fieldValue, fieldId, true);

            fields[i] = fi;

            ++i;
         }
         return fields;
      }

      /// <summary>
      /// Steps run in this order: properties, then resources (which sets resWs and the resource
      /// map), then the task sheet, where the column maps are built before any task or assignment
      /// row is read.
      /// </summary>
      private ExchangeDocument readSpreadsheet(Workbook wb)
      {
         ExchangeDocument exchangeDoc = new ExchangeDocument();

         DocumentProperties docProps = GetDocumentProperties(wb);
         if (docProps != null) exchangeDoc.Properties = docProps;

         resWs = wb.Worksheets[TxtExcel.SSWriter_ResourceSheet];
         if (resWs != null)
         {
            exchangeDoc.ResourceData = getResourceData();
         }

         taskWs = wb.SingleWorksheet;

         if (taskWs != null)
         {
            // Starting with empty maps means that missing timescaled ranges leave
            // getRowTimescaledData with zero columns instead of a null dictionary, whose Count
            // would throw.
            taskFieldColumnsDesc = new Dictionary<uint, FieldDataDesc>();
            reportedDataColumnsDesc = new Dictionary<uint, TimescaledDataDesc>();
            requestedDataColumnsDesc = new Dictionary<uint, TimescaledDataDesc>();

            NamedRange schemaNamedRange = taskWs.NamedRanges.FirstOrDefault(n => n.Name.StartsWith(rangeSchemaName));
            if (schemaNamedRange != null)
            {
               CellAddress cell = schemaNamedRange.Cells.Cast<CellAddress>().FirstOrDefault();
               if (cell != null)
               {
                  CellData cdschema = taskWs.GetCellValue(cell.Row, cell.Col);
                  // Only text becomes the schema name; an empty cell leaves it unset.
                  if (cdschema != null && (cdschema.Type == CellData.Types.String || cdschema.Type == CellData.Types.SharedString))
                  {
                     exchangeDoc.SchemaName = ((CellDataString)cdschema).Value;
                  }
               }
            }

            taskFieldColumnsDesc = getFieldColumnsDesc(taskWs, rangeTaskFieldsArea);

            NamedRange periodDates = getNamedRange(rangePeriodDates, taskWs);
            NamedRange reportedDataTitles = getNamedRange(rangeReportedDataTitles, taskWs);
            NamedRange requestedDataTitles = getNamedRange(rangeRequestedDataTitles, taskWs);

            // Timescaled columns are built only when both the period-date range and the matching
            // title range exist; otherwise that map stays empty.
            if (reportedDataTitles != null && periodDates != null)
            {
               reportedDataColumnsDesc = getRowTimescalesDesc(periodDates, reportedDataTitles, taskWs);
            }

            if (requestedDataTitles != null && periodDates != null)
            {
               requestedDataColumnsDesc = getRowTimescalesDesc(periodDates, requestedDataTitles, taskWs);
            }

            // Left null when the range suffixes do not describe a usable timescaled area.
            exchangeDoc.TimescaledArea = getTSDAreaInfo(periodDates, reportedDataTitles, requestedDataTitles, taskWs);


            NamedRange taskIdsNamedRange = taskWs.NamedRanges[rangeTaskIds];
            NamedRange assnIdsNamedRange = taskWs.NamedRanges[rangeAssnIds];
            IEnumerable<CellAddress> assnIdsCAs = null;
            if (assnIdsNamedRange != null)
            {
               assnIdsCAs = assnIdsNamedRange.Cells.Cast<CellAddress>();
            }

            if (taskIdsNamedRange != null)
            {
               List<TaskDataDesc> tasksDataDesc = new List<TaskDataDesc>();

               // The first pass keeps only task-ID cells that hold numbers, so blank or text cells
               // in the range produce no task.
               foreach (CellAddress taskIdAddr in taskIdsNamedRange.Cells)
               {
                  Cell taskIdCell = taskWs.GetCell(taskIdAddr.Row, taskIdAddr.Col);

                  CellData cdtid = taskIdCell != null ? taskIdCell.Content.Value : null;
                  if (cdtid != null && cdtid.Type == CellData.Types.Number)
                  {
                     TaskDataDesc tdd = new TaskDataDesc(taskIdCell);
                     tasksDataDesc.Add(tdd);

                     // Following block reads the row assinment ids.
                     if (assnIdsCAs != null)
                     {
                        // Assignment-ID cells at or above the task row are skipped, and then
                        // consecutive numeric cells are taken until the first missing or
                        // non-numeric one. For example, a task on row 5 with numeric IDs on rows 6
                        // and 7 and a blank ID cell on row 8 gets rows 6 and 7. SkipWhile stops at
                        // the first cell below the task row, so the range's cells need to be in
                        // ascending row order.
                        foreach (CellAddress assnIdAddr in assnIdsCAs.SkipWhile(a => a.Row <= taskIdAddr.Row))
                        {
                           Cell assnIdCell = taskWs.GetCell(assnIdAddr.Row, assnIdAddr.Col);
                           CellData cdani = assnIdCell != null ? assnIdCell.Content.Value : null;
                           if ((cdani == null || cdani.Type != CellData.Types.Number)) break;
                           tdd.AssnIds.Add(assnIdCell);
                        }
                     }
                  }
               }

               foreach (TaskDataDesc tdd in tasksDataDesc)
               {
                  // Casting the numeric value to int drops any fraction, so 12.9 becomes task ID
                  // 12.
                  int taskId = (int)((CellDataNumeric)tdd.TaskId.Content.Value).Value;

                  TaskInfo ti = new TaskInfo(taskId);
                  exchangeDoc.Tasks.Add(ti);

                  ti.Fields.AddRange(getRowFields(tdd.TaskId.Row, taskFieldColumnsDesc, taskWs));

                  // AssnIds is empty when the assignment-ID range is missing, and this guard also
                  // leaves Assignments empty in that case.
                  if (assnIdsNamedRange != null) ti.Assignments.AddRange(getAssignments(tdd.AssnIds));

                  // New-assignment and detail ranges are looked up by names built from the task
                  // ID; XmlConvert.ToString formats it without culture-specific characters.
                  NamedRange newNamedRange = taskWs.NamedRanges["NewAssignmentNames\\" + XmlConvert.ToString(taskId)];
                  if (newNamedRange != null)
                  {
                     ti.NewAssignments = new NewAssignmentsInfo();
                     ti.NewAssignments.Assignments.AddRange(getNewAssignments(newNamedRange));
                  }

                  NamedRange detTaskNamedRange = taskWs.NamedRanges["DetTaskNames\\" + XmlConvert.ToString(taskId)];
                  if (detTaskNamedRange != null)
                  {
                     ti.Detalization = new DetalizationInfo();
                     List<OutlineCreator.TaskOutlineInfo> detTasksInfo = new List<OutlineCreator.TaskOutlineInfo>();
                     int cnt = 1;
                     // cnt advances for every cell in the detail range, including blank ones, so
                     // the detail task's new-assignment range suffix is its 1-based position in
                     // the range. For example, with cells "A", blank, "B", task B uses suffix 3.
                     foreach (CellAddress cellAddr in detTaskNamedRange.Cells)
                     {
                        string detTaskName = string.Empty;

                        CellData cdn = taskWs.GetCellValue(cellAddr.Row, cellAddr.Col);
                        if (cdn != null)
                        {
                           if (cdn.Type == CellData.Types.String || cdn.Type == CellData.Types.SharedString)
                           {
                              detTaskName = ((CellDataString)cdn).Value;
                           }
                        }

                        if (!string.IsNullOrEmpty(detTaskName))
                        {
                           // The name is passed by ref, so TaskInfo receives it after the outline
                           // symbols are removed, and the returned count is kept with the task for
                           // SetOutline.
                           int outlineSymbolsCount = OutlineCreator.RemoveOutineSymbols(ref detTaskName);
                           TaskInfo detTaskInfo = new TaskInfo(detTaskName);
                           ti.Detalization.Tasks.Add(detTaskInfo);
                           detTaskInfo.Fields.AddRange(getRowFields(cellAddr.Row, taskFieldColumnsDesc, taskWs));
                           OutlineCreator.TaskOutlineInfo toi = new OutlineCreator.TaskOutlineInfo { Task = detTaskInfo, OutlineSymbolsCount = outlineSymbolsCount };
                           detTasksInfo.Add(toi);

                           NamedRange detTaskNewNamedRange = taskWs.NamedRanges["NewAssignmentNames\\" + XmlConvert.ToString(taskId) + "\\" + cnt];
                           if (detTaskNewNamedRange != null)
                           {
                              detTaskInfo.NewAssignments = new NewAssignmentsInfo();
                              detTaskInfo.NewAssignments.Assignments.AddRange(getNewAssignments(detTaskNewNamedRange));
                           }

                        }
                        ++cnt;
                     }

                     // SetOutline receives the detail tasks in cell order, and only after every
                     // task in the range has been collected.
                     OutlineCreator.SetOutline(detTasksInfo);
                  }
               }
            }
         }
         return exchangeDoc;
      }

      /// <summary>
      /// Must run after resWs is set; it fills resFieldColumnsDesc, which is used for both existing
      /// and new resource rows.
      /// </summary>
      private ResourceDataInfo getResourceData()
      {
         ResourceDataInfo resData = new ResourceDataInfo();

         resFieldColumnsDesc = getFieldColumnsDesc(resWs, rangeResFieldsArea);

         NamedRange resIdsNamedRange = resWs.NamedRanges[rangeResIds];
         if (resIdsNamedRange != null)
         {
            foreach (CellAddress cellAddress in resIdsNamedRange.Cells)
            {
               int resId = 0;

               CellData id_cd = resWs.GetCellValue(cellAddress.Row, cellAddress.Col);
               if (id_cd != null && id_cd.Type == CellData.Types.Number)
               {
                  resId = (int)((CellDataNumeric)id_cd).Value;
               }

               // Only IDs above zero make a resource row: a cell holding 3.7 gives ID 3, while
               // 0.5, negative numbers and non-numeric cells leave resId at 0 and the row is
               // skipped.
               if (resId > 0)
               {
                  ResourceInfo ri = new ResourceInfo { ID = resId };
                  resData.Resources.Add(ri);

                  ri.Fields.AddRange(getRowFields(cellAddress.Row, resFieldColumnsDesc, resWs));
               }
            }
         }

         NamedRange resNamesNamedRange = resWs.NamedRanges[rangeNewResources];
         if (resNamesNamedRange != null)
         {
            // NewResources is created whenever the range exists, even if every name cell is blank.
            resData.NewResources = new NewResourcesInfo();
            foreach (CellAddress cellAddress in resNamesNamedRange.Cells)
            {
               string resName = null;

               CellData name_cd = resWs.GetCellValue(cellAddress.Row, cellAddress.Col);
               if (name_cd != null)
               {
                  if (name_cd.Type == CellData.Types.String || name_cd.Type == CellData.Types.SharedString)
                  {
                     resName = ((CellDataString)name_cd).Value;
                  }
               }

               if (!string.IsNullOrEmpty(resName))
               {
                  ResourceInfo ri = new ResourceInfo { Name = resName };
                  resData.NewResources.Resources.Add(ri);

                  ri.Fields.AddRange(getRowFields(cellAddress.Row, resFieldColumnsDesc, resWs));
               }
            }
         }
         return resData;
      }

      /// <summary>
      /// The ID cells were already checked to be numeric in readSpreadsheet, and the cast here
      /// depends on that. Each assignment gets the task-sheet fields for its row, followed by its
      /// reported and then its requested timescaled entries.
      /// </summary>
      private IEnumerable<AssignmentInfo> getAssignments(IEnumerable<Cell> assnIdsCells)
      {
         List<AssignmentInfo> assignments = new List<AssignmentInfo>();

         foreach (Cell assnIdCell in assnIdsCells)
         {
            int assnId = (int)((CellDataNumeric)assnIdCell.Content.Value).Value;
            AssignmentInfo assnInfo = new AssignmentInfo(assnId);
            assignments.Add(assnInfo);

            assnInfo.Fields.AddRange(getRowFields(assnIdCell.Row, taskFieldColumnsDesc, taskWs));

            assnInfo.TimescaledData.AddRange(getRowTimescaledData(assnIdCell.Row, reportedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Reported, taskWs));

            assnInfo.TimescaledData.AddRange(getRowTimescaledData(assnIdCell.Row, requestedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Requested, taskWs));
         }
         return assignments;
      }

      /// <summary>
      /// Works like getAssignments but identifies each assignment by the text in its cell; blank or
      /// non-text cells are skipped, and a null range gives an empty list.
      /// </summary>
      private IEnumerable<AssignmentInfo> getNewAssignments(NamedRange assnNames)
      {
         List<AssignmentInfo> assignments = new List<AssignmentInfo>();

         if (assnNames != null)
         {
            foreach (CellAddress cellAddress in assnNames.Cells)
            {
               string assnName = string.Empty;

               CellData cdn = taskWs.GetCellValue(cellAddress.Row, cellAddress.Col);
               if (cdn != null)
               {
                  if (cdn.Type == CellData.Types.String || cdn.Type == CellData.Types.SharedString)
                  {
                     assnName = ((CellDataString)cdn).Value;
                  }
               }

               if (!string.IsNullOrEmpty(assnName))
               {
                  AssignmentInfo assnInfo = new AssignmentInfo(assnName);
                  assignments.Add(assnInfo);

                  assnInfo.Fields.AddRange(getRowFields(cellAddress.Row, taskFieldColumnsDesc, taskWs));

                  assnInfo.TimescaledData.AddRange(getRowTimescaledData(cellAddress.Row, reportedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Reported, taskWs));

                  assnInfo.TimescaledData.AddRange(getRowTimescaledData(cellAddress.Row, requestedDataColumnsDesc, TimescaledDataInfo.TimescaledDataTypes.Requested, taskWs));
               }
            }
         }
         return assignments;
      }
   }
}
