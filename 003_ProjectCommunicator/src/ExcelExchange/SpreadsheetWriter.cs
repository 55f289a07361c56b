/*
 * Builds a reporting workbook from an ExchangeDocument. DocumentToSpreadsheet registers the named
 * styles, writes the header block and a single title row, and adds groups of timescaled period
 * columns. It then passes the computed column positions to writeTasks for the task rows and to
 * writeResourceData for an optional resource sheet. All helpers share one fixed layout: hidden UID
 * columns 2 and 3, task name in 4, resource name in 5 and custom fields from 6 onward. Named
 * ranges whose names carry type codes mark titles, input cells and ID columns. Excel outline
 * levels group assignment and input rows under their task.
 */
using System;
using System.Linq;
using System.Xml;
using Galnevik.MSProjectHelper;
using Galnevik.SpreadsheetInterop;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Schema;
using PjField = Microsoft.Office.Interop.MSProject.PjField;

namespace ProjectCommunicator.ExcelExchange
{
    public class SpreadsheetWriter : SpreadsheetManager
    {
        #region Const

        // данные
        private const string formatText = "text";
        /// <summary>
        /// The format and style constants are the names under which addDataFormats and addStyles
        /// register cell styles. SetCellStyle later refers to them by name, so those two methods
        /// must run before any cell is styled.
        /// </summary>
        private const string formatNumeric = "number";
        private const string formatPercent = "percent";
        private const string formatDate = "date";
        private const string formatNumericTsd = "numberTsd";

        // стили
        private const string styleHeader = "header";
        private const string styleTitles = "titles";
        private const string styleTsdTitles = "tsdTitles";
        private const string styleDateTitles = "dateTitles";
        private const string styleGantt = "gantt";
        private const string styleGanttSummary = "ganttSummary";
        private const string styleGanttAssn = "ganttAssn";
        private const string styleAssignments = "assignments";
        private const string styleDetalization = "detalization";
        private const string styleNewAssignments = "newAssignments";
        private const string styleSummaryTask = "summaryTask";

        // смещения
        private const uint topRow = 2;
        /// <summary>
        /// Together with topRow, this puts the first header row at row 2 and the task UID column at
        /// column 2, which leaves row 1 and column 1 empty.
        /// </summary>
        private const uint leftCol = 2;

        #endregion

        /// <summary>
        /// Writes the sheet top to bottom and keeps the current row in rn. With no entry guide, the
        /// header fills rows 2–4 and the titles land on row 7. With a guide, the header fills rows
        /// 2–5 and the titles land on row 8. The row above the titles stays free for the period
        /// start dates.
        /// </summary>
        public static Workbook DocumentToSpreadsheet(ExchangeDocument ef)
        {
            var doc = new Workbook(TxtExcel.SSWriter_TaskUsageSheet, false);
            var ws = doc.SingleWorksheet;
            addDataFormats(doc);
            addStyles(doc);
            // rn is the running row. cn is the running column inside the header. firstCn tracks
            // the next free column after the fixed columns.
            uint rn = topRow, cn, firstCn;

            // шапка
            ws.SetCellValue(rn, cn = 4, TxtExcel.SSWriter_Project + ": " + ef.ProjectName, true);
            // Header labels are written at column 4 and their values at column 5, so they sit
            // above the visible name columns rather than the hidden UID columns.
            ws.SetCellStyle(rn, cn, styleHeader);
            rn++;
            ws.SetCellValue(rn, cn = 4, TxtExcel.SSWriter_ExchangeSchema, true);
            ws.SetCellValue(rn, ++cn, ef.SchemaName, true);
            // This one-cell named range lets the schema name be found again by range name,
            // wherever the header ends up.
            ws.AddNamedRange(rangeSchemaName, rn, cn, rn, cn);
            rn++;
            ws.SetCellValue(rn, cn = 4, TxtExcel.SSWriter_CurrentDate + ":", true);
            ws.SetCellValue(rn, ++cn, DateTime.Today);
            ws.SetCellStyle(rn, cn, formatDate);
            if (ef.ReporterInstruction != null && ef.ReporterInstruction.Trim() != string.Empty)
            {
                rn++;
                ws.SetCellValue(rn, cn = 4, TxtExcel.SSWriter_EntryGuide + ":", true);
                ws.SetCellValue(rn, ++cn, ef.ReporterInstruction, true);
            }
            // Leaves two empty rows after the last header line. One of them receives the period
            // dates written at rn - 1.
            rn += 3;

            // заголовки полей назначений задач
            uint _left = leftCol, _ass = _left + 1, _task = _ass + 1, _res = _task + 1;
            // A column width of 0 hides the task and assignment UID columns. The IDs stay in the
            // sheet so rows can be matched back to the project.
            writeTitle(ws, rn, _left, TxtExcel.SSWriter_TaskUid);
            ws.SetColumnWidth(_left, 0);
            writeTitle(ws, rn, _ass, TxtExcel.SSWriter_AssnUid);
            ws.SetColumnWidth(_ass, 0);
            writeTitle(ws, rn, _task, TxtExcel.SSWriter_TaskName);
            ws.SetColumnWidth(_task, 30);
            writeTitle(ws, rn, _res, TxtExcel.SSWriter_ResName);
            ws.SetColumnWidth(_res, 30);

            // заголовки собственных полей
            firstCn = _res + 1;
            // One column per custom field, in FieldsArea order. writeTasks and writeField later
            // fill the cells in the same order, starting at column 6. Each title cell gets a range
            // named after the numeric PjField code, for example "FieldsArea\12345" for a field
            // whose NativeType is 12345.
            foreach (var fa in ef.FieldsArea)
            {
                writeTitle(ws, rn, firstCn, fa.Alias == null ? TaskHelper.GetFieldName(fa.NativeType) : fa.Alias);
                ws.AddNamedRange("FieldsArea\\" + XmlConvert.ToString((int)fa.NativeType), rn, firstCn, rn, firstCn);
                ws.SetColumnWidth(firstCn, 15);
                firstCn++;
            }
            // Freezes everything up to the resource name column and the title row, so names and
            // titles stay visible while the user scrolls.
            ws.PaneLeft = _res + 1; // прокрутка положения столбцов
            ws.PaneTop = rn + 1;

            // шкалирование
            uint tsdFirstCn = firstCn;
            // tsdFirstCn remembers where the period columns begin, because firstCn keeps
            // advancing. Each sub-period gets up to three adjacent columns: requested, then
            // reported, then deviation. Deviation is added only when both data types are set and
            // ShowDeviation is true. writeTasks rebuilds this same count as tsdNum.
            if (ef.TimescaledArea != null)
                foreach (var sp in ef.TimescaledArea.SubPeriods)
                {
                    // заголовки шкалированных полей
                    ws.SetCellValue(rn - 1, firstCn, sp.Start);
                    // The period start date goes in the row above the titles, over the period's
                    // first column, and its range name carries the PeriodDimension code.
                    ws.SetCellStyle(rn - 1, firstCn, styleDateTitles);
                    ws.AddNamedRange("PeriodDates\\" + XmlConvert.ToString((int)ef.TimescaledArea.PeriodDimension), rn - 1, firstCn, rn - 1, firstCn);
                    if (ef.TimescaledArea.RequestedDataType != null)
                    {
                        ws.SetColumnWidth(firstCn, 11);
                        writeTitle(ws, rn, firstCn, ef.TimescaledArea.RequestedDataTitle, true);
                        ws.AddNamedRange("RequestedDataTitles\\" + XmlConvert.ToString((int)ef.TimescaledArea.RequestedDataType.Value), rn, firstCn, rn, firstCn);
                        firstCn++;
                    }
                    if (ef.TimescaledArea.ReportedDataType != null)
                    {
                        ws.SetColumnWidth(firstCn, 11);
                        writeTitle(ws, rn, firstCn, ef.TimescaledArea.ReportedDataTitle, true);
                        ws.AddNamedRange("ReportedDataTitles\\" + XmlConvert.ToString((int)ef.TimescaledArea.ReportedDataType.Value), rn, firstCn, rn, firstCn);
                        firstCn++;
                    }
                    if (ef.TimescaledArea.ReportedDataType != null && ef.TimescaledArea.RequestedDataType != null)
                    {
                        if (ef.TimescaledArea.ShowDeviation)
                        {
                            writeTitle(ws, rn, firstCn, TxtExcel.SSWriter_Deviation, true);
                            firstCn++;
                            // скрывать столбцы отклонений по умолчанию
                            var col = ws.Columns[firstCn - 2, firstCn - 1];
                            col.OutlineLevel = 1; col.Hidden = true;
                        }
                        else
                        {
                            // скрывать столбцы факта по умолчанию
                            var col = ws.Columns[firstCn - 1, firstCn - 1];
                            // Without deviation, only the reported column (firstCn - 1) is
                            // collapsed.
                            col.OutlineLevel = 1; col.Hidden = true;
                        }
                    }
                }

            // строки с данными по задачам
            rn++;
            // Data rows begin directly below the titles. The row following the title row is
            // already the frozen-pane boundary set above.
            writeTasks(ws, rn, _task, _res, tsdFirstCn, ef);

            // выпадающие списки выбора ресурсов
            var newAssnNameRanges = (from nr in ws.NamedRanges where nr.Name.StartsWith(rangeNewAssignmentNames) select nr.Parts).SelectMany(l => l);
            if (newAssnNameRanges.Any())
                ws.DataValidations.Add(new DataValidation(newAssnNameRanges) { AllowBlank = true, ShowErrorMessage = true, Formula1 = rangeResNamesSrc });

            // отдельный лист со справочником ресурсов
            if (ef.ResourceData != null)
            {
                // The resource sheet is added only when resource data is present.
                var resWs = doc.AddWorksheet(TxtExcel.SSWriter_ResourceSheet, false);
                writeResourceData(ef.ResourceData, resWs);
            }

            // Document properties travel inside the workbook as a custom XML part instead of as
            // cells.
            if (ef.Properties != null)
                doc.CustomXmlDocs.Add(ef.Properties.ToXml());

            return doc;
        }

        /// <summary>
        /// Lays out the resource sheet. Row 2 holds the titles: hidden UID in column 2, name in
        /// column 3 and fields from column 4. Below come blank rows for new resources, then one row
        /// per existing resource, then a hidden helper column that feeds the resource drop-down
        /// lists.
        /// </summary>
        private static void writeResourceData(ResourceDataInfo resData, Worksheet resWs)
        {
            // шапка области ресурсов
            uint resRow = topRow, cn, fcn;
            // A width of 0 hides the UID column, just as on the task sheet.
            writeTitle(resWs, resRow, cn = 2, "UID");
            resWs.SetColumnWidth(cn, 0);
            writeTitle(resWs, resRow, ++cn, TxtExcel.SSWriter_ResName);
            resWs.SetColumnWidth(cn, 30);
            fcn = cn + 1;
            foreach (var fa in resData.FieldsArea)
            {
                writeTitle(resWs, resRow, fcn, fa.Alias == null ? ResourceHelper.GetFieldName(fa.NativeType) : fa.Alias);
                resWs.AddNamedRange("ResFieldsArea\\" + XmlConvert.ToString((int)fa.NativeType), resRow, fcn, resRow, fcn);
                resWs.SetColumnWidth(fcn, 15);
                fcn++;
            }
            resRow++;

            // строки новых ресурсов
            uint firstRow = resRow;
            // Writes NewResources.Capacity blank input rows before the existing resources. The
            // rows are collapsed at outline level 1. The name cell in column 3 gets the input
            // style, and each editable field column (4 + j) gets a dashed border. The
            // rangeNewResources name spans only column 3 of these rows and is skipped when there
            // are none.
            if (resData.NewResources != null)
            {
                for (int i = 1; i <= resData.NewResources.Capacity; i++)
                {
                    resWs.SetCellStyle(resRow, 3, styleDetalization);
                    var grRow = resWs.Rows[resRow];
                    grRow.OutlineLevel = 1; grRow.Hidden = true;
                    for (uint j = 0; j < resData.FieldsArea.Count; j++)
                        if (resData.FieldsArea[(int)j].Editable)
                            resWs.AddCellBorder(resRow, 4 + j, CellStyle.Borders.DashedGray);
                    resRow++;
                }
                if (resData.NewResources.Capacity > 0)
                    resWs.AddNamedRange(rangeNewResources, firstRow, 3, resRow - 1, 3);
            }

            // строки ресурсов
            uint resFirstRow = resRow;
            // Existing resources go in the order given. Their fields start in column 4, which
            // matches the FieldsArea title columns. rangeResIds covers only these rows, not the
            // blank input rows.
            foreach (var res in resData.Resources)
            {
                resWs.SetCellValue(resRow, 2, res.ID);
                resWs.SetCellValue(resRow, 3, res.Name);
                fcn = 4;
                foreach (var fld in res.Fields)
                {
                    writeField(resWs, resRow, fcn, fld);
                    fcn++;
                }
                resRow++;
            }
            uint lastRow = resRow - 1;
            if (resData.Resources.Any()) resWs.AddNamedRange(rangeResIds, resFirstRow, 2, lastRow, 2);

            // формула для выпадающих списков ресурсов
            if (lastRow >= firstRow) // если есть строки ресурсов
            {
                // lastRow >= firstRow means at least one new-resource or existing-resource row
                // exists. ResNames spans column 3 of both kinds of rows, so names typed into the
                // blank rows also appear in the drop-down lists.
                resWs.AddNamedRange(rangeResNames, firstRow, 3, lastRow, 3);
                // This array formula builds a list with no gaps. In helper row i (counted from 1),
                // it shows the i-th non-blank name from ResNames: SMALL picks the i-th smallest
                // row number among the non-blank cells, and blanks are pushed past the end. Once i
                // exceeds the number of non-blank names, it shows "". Example: ResNames holds "",
                // "Ann", "Bob", so helper rows 1 and 2 show Ann and Bob and row 3 shows "".
                const string formula = "IF(ROW()-ROW(ResNamesTmp)+1>ROWS(ResNames)-COUNTBLANK(ResNames),\"\""
                	+ ",INDIRECT(ADDRESS(SMALL((IF(ResNames<>\"\",ROW(ResNames),ROW()+ROWS(ResNames)))"
                    + ",ROW()-ROW(ResNamesTmp)+1),COLUMN(ResNames),4)))";
                // The helper column sits just to the right of the last field column. With two
                // fields it is column 6.
                uint srcCol = (uint)(4 + resData.FieldsArea.Count);
                for (uint row = firstRow; row <= lastRow; row++)
                {
                    resWs.SetCellFormula(row, srcCol, formula, CellDataFormula.FormulaTypes.Array);
                    resWs.SetCellStyle(row, srcCol, formatText);
                }
                // ResNamesTmp must match the helper rows exactly, because the formula uses
                // ROW(ResNamesTmp) to work out each row's index.
                resWs.AddNamedRange("ResNamesTmp", firstRow, srcCol, lastRow, srcCol);
                // The list source starts at the first helper cell. Its height is
                // COUNTA(ResNamesTmp), which counts every formula cell, minus the number of blank
                // names. The result equals the number of non-blank names, so the drop-down shows
                // no empty tail. Example: 5 helper rows and 2 blank names give a height of 3.
                string srcFormula = "OFFSET(" + TxtExcel.SSWriter_ResourceSheet + "!$"
                    + CellAddress.GetColumnName(srcCol) + "$" + firstRow
                    + ",0,0,COUNTA(ResNamesTmp)-COUNTBLANK(ResNames))";
                resWs.AddNamedRange(rangeResNamesSrc, srcFormula);
                var grSrc = resWs.Columns[srcCol, srcCol];
                grSrc.Hidden = true; // скрыть вспомогательный столбец списка ресурсов
            }
        }

        private static void addDataFormats(Workbook wb)
        {
            // formatText registers an empty style, so cells given it keep default formatting.
            wb.AddStyle(formatText, new CellStyle());
            wb.AddStyle(formatNumeric, new CellStyle { NumberFormat = CellStyle.NumberFormats.Integer });
            wb.AddStyle(formatPercent, new CellStyle { NumberFormat = CellStyle.NumberFormats.Integer_Percent });
            wb.AddStyle(formatDate, new CellStyle { NumberFormat = CellStyle.NumberFormats.Date });
            // formatNumericTsd uses the same tint as styleGanttAssn, so timescaled numbers blend
            // into an assignment's Gantt bar.
            wb.AddStyle(formatNumericTsd, new CellStyle { NumberFormat = CellStyle.NumberFormats.Integer, BackgroundColor = "#C6DBF7" });
        }

        private static void addStyles(Workbook wb)
        {
            wb.AddStyle(styleHeader, new CellStyle
                                         {
                                             Font = new Font
                                                        {
                                                            Bold = true,
                                                            Size = 16,
                                                            Color = "#999999",
                                                        },
                                         });
            wb.AddStyle(styleTitles, new CellStyle
                                         {
                                             Font = new Font
                                                        {
                                                            Bold = true,
                                                            Color = "#000066",
                                                        },
                                             Alignment = new Alignment
                                                             {
                                                                 WrapText = true,
                                                             },
                                         });
            wb.AddStyle(styleTsdTitles, new CellStyle
                                            {
                                                Font = new Font
                                                           {
                                                               Bold = true,
                                                               Size = 9,
                                                               Color = "#000066",
                                                           },
                                                Alignment = new Alignment
                                                                {
                                                                    WrapText = true,
                                                                },
                                            });
            wb.AddStyle(styleDateTitles, new CellStyle
                                             {
                                                 NumberFormat = CellStyle.NumberFormats.Date,
                                                 Font = new Font
                                                            {
                                                                Bold = true,
                                                                Color = "#000066",
                                                            },
                                             });
            wb.AddStyle(styleGantt, new CellStyle
                                        {
                                            BackgroundColor = "#84B1E8",
                                            Border = CellStyle.Borders.LeftRightBorder,
                                        });
            wb.AddStyle(styleGanttSummary, new CellStyle
                                               {
                                                   BackgroundColor = "#10345A",
                                                   Border = CellStyle.Borders.LeftRightBorder,
                                               });
            wb.AddStyle(styleGanttAssn, new CellStyle
                                            {
                                                BackgroundColor = "#C6DBF7",
                                            });
            wb.AddStyle(styleAssignments, new CellStyle
                                              {
                                                  Font = new Font
                                                             {
                                                                 Italic = true,
                                                             },
                                              });
            wb.AddStyle(styleDetalization, new CellStyle
                                               {
                                                   BackgroundColor = "#FFFEBD",
                                                   Border = CellStyle.Borders.DashedGray,
                                               });
            wb.AddStyle(styleNewAssignments, new CellStyle
                                                 {
                                                     BackgroundColor = "#B8CCE4",
                                                     Border = CellStyle.Borders.DashedGray,
                                                 });
            wb.AddStyle(styleSummaryTask, new CellStyle
                                              {
                                                  Font = new Font
                                                             {
                                                                 Bold = true,
                                                             },
                                              });
        }

        /// <summary>
        /// Writes every task as a block of rows: the task row, one row per assignment, then input
        /// rows for new assignments and detail sub-tasks. r is the running row, and each block
        /// starts where the previous one ended. Once all tasks are written, r points one past the
        /// last row, which sets the extent of the ID ranges.
        /// </summary>
        private static void writeTasks(Worksheet ws, uint r, uint taskNameCol, uint resNameCol, uint tsdLeftCol, ExchangeDocument ef)
        {
            uint firstRow = r, ncol;
            // Task row columns: ID in leftCol (2), name in 4, fields from 6. Column 3 is left
            // empty so that only assignment rows hold an assignment ID.
            foreach (var task in ef.Tasks)
            {
                #region Записать описание заадания

                uint taskRow = r, taskRowNum = r;
                ncol = leftCol;
                ws.SetCellValue(r, ncol, task.ID);
                ncol += 2;
                ws.SetCellValue(r, ncol, OutlineCreator.AddOutlineSymbols(task.Name, task.OutlineLevel), false);
                if (task.Summary) ws.SetCellStyle(r, ncol, styleSummaryTask);
                ncol += 2;
                foreach (var fld in task.Fields)
                {
                    // When a task has assignments, an editable field that depends on assignments
                    // gets an empty cell on the task row. The value is entered per assignment
                    // instead.
                    if (task.Assignments.Count > 0 && TaskHelper.FieldIsAssignmentDependent(fld.NativeType)
                        && fld.Editable)
                        ws.SetCellValue(r, ncol, new CellDataString(string.Empty, true));
                    else
                    {
                        writeField(ws, r, ncol, fld);
                        if (task.Summary) ws.MakeCellBold(r, ncol);
                    }
                    ncol++;
                }
                // tsdNum repeats the header's count of columns per period. For example, requested
                // + reported + ShowDeviation gives 3. It must match the header, or the Gantt cells
                // and formulas below shift into the wrong periods.
                byte tsdNum = 0;
                // ширина шкалирования 
                if (ef.TimescaledArea != null)
                {
                    if (ef.TimescaledArea.ReportedDataType != null) tsdNum++;
                    if (ef.TimescaledArea.RequestedDataType != null)
                    {
                        tsdNum++;
                        if (ef.TimescaledArea.ShowDeviation && ef.TimescaledArea.ReportedDataType != null)
                            tsdNum++; // для отклонений
                    }
                    foreach (var subPeriod in ef.TimescaledArea.SubPeriods)
                    {
                        // A period of the task's Gantt chart is matched to a header sub-period by
                        // identical start date. Matching periods shade the task row, and the same
                        // columns on the task's assignment rows are pre-styled styleGanttAssn. The
                        // assignment loop reads that style back when it styles deviation cells.
                        var curPeriod = task.GanttChart.Periods.FirstOrDefault(p => p.Start == subPeriod.Start);
                        if (curPeriod != null)
                            for (ushort j = 0; j < tsdNum; j++)
                            {
                                // An empty string is written so the cell exists and can carry the
                                // border of the Gantt style.
                                ws.SetCellValue(r, ncol + j, string.Empty, true); // для простановки границы
                                ws.SetCellStyle(r, ncol + j, task.Summary ? styleGanttSummary : styleGantt);
                                // границы на распределениях ресурсов
                                for (ushort k = 1; k <= task.Assignments.Count; k++)
                                    ws.SetCellStyle(r + k, ncol + j, styleGanttAssn);
                            }
                        // ncol advances by tsdNum for every sub-period, including ones with no
                        // Gantt match, so the columns stay aligned with the header.
                        ncol += tsdNum;
                    }
                }

                #endregion

                #region Записать описания назначений

                r++;
                foreach (var ass in task.Assignments)
                {
                    #region Ресурс и его поля назначения

                    // Assignment rows put the ID in column 3 (leftCol + 1), the resource name in
                    // column 5 and fields from column 6. The task ID column stays empty.
                    ncol = leftCol + 1;
                    ws.SetCellValue(r, ncol, ass.ID);
                    ncol += 2;
                    ws.SetCellValue(r, ncol, ass.ResourceName);
                    ws.SetCellStyle(r, ncol, styleAssignments);
                    ncol++;
                    foreach (var fld in ass.Fields)
                    {
                        // Only cells without a value are written. When remaining work is paired
                        // with requested ActualWork, the cell gets a live formula: the
                        // assignment's RemainingWork minus the first column of every period group,
                        // floored at 0. Example: RemainingWork 40, tsdLeftCol = H, tsdNum = 2, two
                        // periods, row 10 gives "MAX(0, 40-H10-J10)".
                        if (ws.GetCellValue(r, ncol) == null)
                        {
                            // обрабатываем повторное распределение для RemainingWork
                            if (fld.NativeType == PjField.pjTaskRemainingWork
                                && ef.TimescaledArea != null
                                && ef.TimescaledArea.RequestedDataType != null
                                && ef.TimescaledArea.RequestedDataType 
                                == RequestedTimescaledDataTypes.ActualWork)
                            {
                                // выбираем формулу
                                string cellFormula = "MAX(0, " + XmlConvert.ToString(ass.RemainingWork);
                                // The first column of each group is the requested column, since
                                // RequestedDataType is set on this branch.
                                for (int i = 0; i < ef.TimescaledArea.SubPeriods.Count; i++)
                                {
                                    cellFormula += "-"
                                        + CellAddress.GetColumnName(tsdLeftCol + (uint)(i * tsdNum)) + r;
                                }
                                cellFormula += ")";
                                ws.SetCellFormula(r, ncol, cellFormula);
                                ws.SetCellStyle(r, ncol, formatNumeric);
                                if (fld.Editable)
                                    ws.AddCellBorder(r, ncol, CellStyle.Borders.DashedGray);
                            }
                            else
                            {
                                // обрабатываем обычные поля назначения
                                writeField(ws, r, ncol, fld);
                            }
                            ws.MakeCellItalic(r, ncol);
                        }
                        ncol++;
                    }
                    // шкалирование
                    if (ef.TimescaledArea != null)
                    {
                        // c walks the period groups just as the header did. With requested data,
                        // rCol = c and the reported column aCol is c + 1. Deviation, when shown
                        // and both types are set, goes in c + 2. With no requested type, reported
                        // data uses c itself. dCol stays 0 when no deviation column exists.
                        uint c = tsdLeftCol;
                        foreach (var subPeriod in ef.TimescaledArea.SubPeriods)
                        {
                            uint rCol = 0, aCol = c, dCol = 0;
                            if (ef.TimescaledArea.RequestedDataType != null)
                            {
                                rCol = c;
                                if (ef.TimescaledArea.ReportedDataType != null)
                                {
                                    aCol = c + 1;
                                    if (ef.TimescaledArea.ShowDeviation) dCol = aCol + 1;
                                }
                            }
                            // All timescaled entries whose period starts on this sub-period's date
                            // are written. Requested values go to rCol and reported values to
                            // aCol. Entries with a null Value are ignored and do not count as
                            // data.
                            var curPeriods = from tdi in ass.TimescaledData where tdi.Period.Start == subPeriod.Start select tdi;
                            bool anyData = false;
                            foreach (var curPeriod in curPeriods)
                            {
                                if (curPeriod.Value != null)
                                {
                                    anyData = true;
                                    if (curPeriod.Type == TimescaledDataInfo.TimescaledDataTypes.Requested)
                                    {
                                        ws.SetCellValue(r, rCol, curPeriod.Value.Value);
                                        ws.SetCellStyle(r, rCol, formatNumericTsd);
                                    }
                                    if (curPeriod.Type == TimescaledDataInfo.TimescaledDataTypes.Reported)
                                    {
                                        ws.SetCellValue(r, aCol, curPeriod.Value.Value);
                                        ws.SetCellStyle(r, aCol, formatNumericTsd);
                                        ws.MakeCellItalic(r, aCol);
                                    }
                                }
                            }                            
                            // Every requested cell gets a dashed border whether or not it has a
                            // value, which marks it as an input cell.
                            if (ef.TimescaledArea.RequestedDataType != null)
                            {
                                ws.MakeCellItalic(r, rCol);
                                ws.AddCellBorder(r, rCol, CellStyle.Borders.DashedGray);
                            }
                            if (dCol != 0)
                            {
                                string formula = CellAddress.GetColumnName(aCol) + r + "-"
                                    + CellAddress.GetColumnName(rCol) + r;
                                ws.SetCellFormula(r, dCol, formula);
                                // With no data, the cell keeps the tinted numeric style if the
                                // Gantt pass styled it styleGanttAssn, so the bar stays unbroken.
                                // Otherwise it gets plain numeric formatting.
                                if (anyData)
                                    ws.SetCellStyle(r, dCol, formatNumericTsd);
                                else
                                {
                                    var cell = ws.GetCell(r, dCol);
                                    if (cell != null && cell.Content.StyleId == styleGanttAssn)
                                        ws.SetCellStyle(r, dCol, formatNumericTsd);
                                    else
                                        ws.SetCellStyle(r, dCol, formatNumeric);
                                }
                                ws.MakeCellItalic(r, dCol);
                            }
                            c += tsdNum;
                        }
                    }

                    #endregion

                    r++;
                }

                #endregion

                #region Записать ячейки для ввода новых назначений и детализации

                // taskAssnMaxRow is the first row after the assignments, which is where the input
                // rows begin. Summary tasks get no new-assignment rows.
                uint taskAssnMaxRow = r;
                if (!task.Summary)
                    addNewAssignmentsArea(ws, ref r, resNameCol, ef, task);
                if (task.Detalization != null)
                {
                    // Each detail slot has one task-name input row, named "DetTaskNames\<task
                    // ID>", followed by its own new-assignment rows tagged with slot number j. The
                    // field borders start at taskNameCol + 2, which is column 6, the first field
                    // column.
                    for (int j = 1; j <= task.Detalization.Capacity; j++)
                    {
                        ws.SetCellStyle(r, taskNameCol, styleDetalization);
                        ws.AddNamedRange("DetTaskNames\\" + XmlConvert.ToString(task.ID), r, taskNameCol, r, taskNameCol);
                        for (uint i = 0; i < ef.FieldsArea.Count; i++)
                            if (ef.FieldsArea[(int)i].Editable)
                                ws.AddCellBorder(r, taskNameCol + 2 + i, CellStyle.Borders.DashedGray);
                        r++;
                        addNewAssignmentsArea(ws, ref r, resNameCol, ef, task, j);
                    }
                }

                #endregion

                #region Иерархия с уровнями детализации

                // taskRowNum now holds the first row after this task's block, and lastTaskRowNum
                // holds the block's last row.
                uint lastTaskRowNum = (taskRowNum = r) - 1;
                // Rows in the task's block get outline levels. The task row gets OutlineLevel - 1,
                // and every following row gets OutlineLevel. Input rows after the first one go one
                // level deeper. Every grouped row starts hidden, but a level-1 task row is left
                // ungrouped and visible.
                if (task.OutlineLevel > 1)
                {
                    var grRow = ws.Rows[taskRow];
                    grRow.OutlineLevel = (byte)(task.OutlineLevel - 1); grRow.Hidden = true;
                }
                for (uint i = taskRow + 1; i < taskRowNum; i++)
                {
                    var grRow = ws.Rows[i];
                    grRow.OutlineLevel = (byte)task.OutlineLevel; grRow.Hidden = true;
                }
                // Example: a level-2 task on row 10 with assignments on rows 11–12 and three
                // new-assignment rows on 13–15. Row 10 is at level 1, rows 11–15 at level 2, and
                // rows 14–15 at level 3.
                if (lastTaskRowNum > taskAssnMaxRow)
                    for (uint i = taskAssnMaxRow + 1; i <= lastTaskRowNum; i++)
                    {
                        var grRow = ws.Rows[i];
                        grRow.OutlineLevel = (byte)(task.OutlineLevel + 1); grRow.Hidden = true;
                    }

                #endregion
            }

            // именованные области
            var taskQty = ef.Tasks.Count;
            // The ID ranges cover columns 2 and 3 from the first task row to the last written row.
            // Input rows are included, and their ID cells are empty.
            if (taskQty > 0)
            {
                ws.AddNamedRange(rangeTaskIds, firstRow, leftCol, r - 1, leftCol);
                ws.AddNamedRange(rangeAssnIds, firstRow, leftCol + 1, r - 1, leftCol + 1);
            }
        }

        /// <summary>
        /// Writes task.NewAssignments.Capacity input rows and advances the caller's r past them
        /// through ref. Each resource-name cell is named "NewAssignmentNames\&lt;task ID&gt;". For
        /// detail slot taskNum it is "NewAssignmentNames\&lt;task ID&gt;\&lt;taskNum&gt;", so task
        /// 15, slot 2 gives "NewAssignmentNames\15\2". Nothing is written when NewAssignments is
        /// null.
        /// </summary>
        private static void addNewAssignmentsArea(Worksheet ws, ref uint r, uint resNameCol, ExchangeDocument ef, TaskInfo task, int taskNum = 0)
        {
            if (task.NewAssignments != null)
            {
                for (int i = 1; i <= task.NewAssignments.Capacity; i++)
                {
                    ws.SetCellStyle(r, resNameCol, styleNewAssignments);
                    string names = "NewAssignmentNames\\" + XmlConvert.ToString(task.ID)
                        + (taskNum == 0 ? string.Empty : "\\" + XmlConvert.ToString(taskNum));
                    ws.AddNamedRange(names, r, resNameCol, r, resNameCol); 
                    //                                                          область для выпад. списков
                    for (uint j = 0; j < ef.FieldsArea.Count; j++)
                        if (ef.FieldsArea[(int)j].Editable)
                            ws.AddCellBorder(r, resNameCol + 1 + j, CellStyle.Borders.DashedGray);
                    r++;
                }
            }
        }

        /// <summary>
        /// tsd selects the smaller title style used for period columns.
        /// </summary>
        private static void writeTitle(Worksheet ws, uint rowNum, uint colNum, string title, bool tsd = false)
        {
            ws.SetCellValue(rowNum, colNum, title, true);
            ws.SetCellStyle(rowNum, colNum, tsd ? styleTsdTitles : styleTitles);
        }

        /// <summary>
        /// Converts a field's boxed Value according to its Type, and each cast requires exactly the
        /// matching boxed type. Duration, work and cost are written as plain integers. Flags become
        /// localized yes/no strings. Any other Type leaves cd null and the text style. Editable
        /// fields also get a dashed border to mark them as input.
        /// </summary>
        private static void writeField(Worksheet ws, uint rowNum, uint colNum, FieldInfo field)
        {
            CellData cd = null;
            string style = formatText;
            switch (field.Type)
            {
                case FieldInfo.Types.Text:
                    cd = new CellDataString((string)field.Value);
                    break;
                case FieldInfo.Types.Number:
                case FieldInfo.Types.Duration:
                case FieldInfo.Types.Work:
                case FieldInfo.Types.Cost:
                    cd = new CellDataNumeric((double)field.Value);
                    style = formatNumeric;
                    break;
                case FieldInfo.Types.Flag:
                    cd = new CellDataString(((bool)field.Value) ? TxtExcel.Yes : TxtExcel.No, true);
                    break;
                case FieldInfo.Types.Date:
                    cd = new CellDataDate((DateTime)field.Value);
                    style = formatDate;
                    break;
                case FieldInfo.Types.Percent:
                    cd = new CellDataNumeric((double)field.Value);
                    style = formatPercent;
                    break;
            }
            ws.SetCellValue(rowNum, colNum, cd);
            ws.SetCellStyle(rowNum, colNum, style);
            if (field.Editable) ws.AddCellBorder(rowNum, colNum, CellStyle.Borders.DashedGray);
        }

    }
}
