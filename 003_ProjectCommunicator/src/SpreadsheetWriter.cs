/*
 * Builds an in-memory Excel workbook from an exchange document. The first sheet starts with an
 * info block, then frozen header rows for ID, name and field columns plus timescale columns per
 * period. Below these come one row per task and one per assignment, empty input rows for new
 * assignments and detail tasks, and outline levels that fold the rows into the task tree. Named
 * ranges mark header cells and input areas by type code. An optional second sheet lists resources
 * and adds a compacting formula column whose named source feeds the dropdown validation on the
 * new-assignment cells of the first sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Internal = Galnevik.SpreadsheetInterop;
using MSP = Galnevik.MSProjectHelper;
using Document = ProjectCommunicator.ExchangeDocument;

namespace ProjectCommunicator
{
    /// <summary>
    /// Форматирует интерактив в электронную таблицу MS Excel для удобной навигации и редактирования.
    /// </summary><remarks>
    /// <list type="number">
    /// <item>Проектная команда должна редактировать отчет не сразу на все задачи,
    /// а поэтапно, на определенные ветки задач/подзадач.
    /// С этой целью используем сворачивание/разворачивание в Excel.</item>
    /// <item>Чтобы над длинными таблицами не исчезли заголовки,
    /// закрепляем их с помощью опции "Закрепить области"</item>
    /// </list>
    /// </remarks>
    public class SpreadsheetWriter : SpreadsheetManager
    {
        #region Форматы данных

        /// <summary>
        /// Names of the data-format cell styles registered by addDataFormats; cells refer to them
        /// by these strings.
        /// </summary>
        const string formatText = "text";
        const string formatNumeric = "number";
        const string formatPercent = "percent";
        const string formatDate = "date";
        const string formatNumericRO = "numberRO";
        #endregion

        #region Стили

        /// <summary>
        /// Names of the visual cell styles registered by addStyles.
        /// </summary>
        const string styleHeader = "header";
        const string styleTitles = "titles";
        const string styleDateTitles = "dateTitles";
        const string styleGantt = "gantt";
        const string styleAssignments = "assignments";
        const string styleDetalization = "detalization";
        const string styleNewAssignments = "newAssignments";
        const string styleSummaryTask = "summaryTask";

        #endregion

        #region Имена листов

        const string sheetTaskUsage = "Использование задач";
        const string sheetResources = "Ресурсы";

        #endregion

        /// <summary>
        /// First row and column used on both sheets for header rows and the ID column.
        /// </summary>
        const uint topRow       = 2;
        const uint leftCol      = 2;


        /// <summary>
        /// Создает в памяти книгу Excel с данными и форматированием.
        /// </summary>
        /// <param name="document">Интерактив в человекочитаемом голом варианте</param>
        /// <returns>Отформатированная книга Excel со всеми необходимыми компонентами интерактива</returns>
        public static Internal.Workbook DocumentToSpreadsheet(Document.ExchangeDocument document)
        {
            // The workbook starts with the task-usage sheet as its only sheet; a resource sheet
            // may be appended at the end.
            Internal.Workbook wb = new Internal.Workbook(sheetTaskUsage, false);
            Internal.Worksheet ws = wb.SingleWorksheet;

            // Добавляемые в рабочую пространство форматы данных и ячеек
            addDataFormats(wb);
            // Formats and styles are registered before any cell refers to them by name.
            addStyles(wb);

            // Info block rows follow from topRow = 2: project at row 2, schema at 3, date at 4,
            // and the optional instruction at 5.
            uint r = topRow;

            // 1. Добавляем информационный блок
            ws.SetCellValue(r, 4, "Проект: " + document.ProjectName, true);
            ws.SetCellStyle(r, 4, SpreadsheetWriter.styleHeader);
            r++;
            ws.SetCellValue(r, 4, "Схема экспорта/импорта:", true);
            ws.SetCellValue(r, 5, document.SchemaName, true);
            // The schema cell gets a name inherited from SpreadsheetManager, so it can be found by
            // name rather than by position.
            ws.AddNamedRange(SpreadsheetManager.rangeSchemaName, r, 5, r, 5);
            r++;
            ws.SetCellValue(r, 4, "Текущая дата:", true);
            ws.SetCellValue(r, 5, DateTime.Today);
            ws.SetCellStyle(r, 5, SpreadsheetWriter.formatDate);
            // A null or whitespace-only instruction adds no row, so the table then starts one row
            // higher.
            if(document.ReporterInstruction != null && document.ReporterInstruction.Trim() != string.Empty)
            {
                r++;
                ws.SetCellValue(r, 4, "Инструкция для заполняющего:", true);
                ws.SetCellValue(r, 5, document.ReporterInstruction, true);
            }
            // Moves to the column-title row: row 7 without an instruction, row 8 with one. The row
            // just above it is left free for the period dates.
            r += 3; // Три пустых строчки

            // 2. Бежим вправо по колоночным данным задач:
            //    id, названия, дополнительных полей
            uint idCol = leftCol;
            // With leftCol = 2 the fixed columns are 2 task UID, 3 assignment UID, 4 task name and
            // 5 resource name. writeTasks relies on these same offsets.
            uint assnIdCol = idCol + 1;
            uint taskNameCol = assnIdCol + 1;
            uint resNameCol = taskNameCol + 1;

            writeTitle(ws, r, idCol, "UID задачи");
            // A width of 0 hides the UID columns. Their values are still written.
            ws.SetColumnWidth(idCol, 0);
            writeTitle(ws, r, assnIdCol, "UID назначения");
            ws.SetColumnWidth(assnIdCol, 0);
            writeTitle(ws, r, taskNameCol, "Наименование задачи");
            ws.SetColumnWidth(taskNameCol, 30);
            writeTitle(ws, r, resNameCol, "Наименование ресурса");
            ws.SetColumnWidth(resNameCol, 30);

            // Extra field columns start at column 6, one for each FieldsArea entry and in the same
            // order in which writeField later fills them.
            uint col = resNameCol + 1;
            foreach (Document.FieldAreaInfo fi in document.FieldsArea)
            {
                writeTitle(ws, r, col, fi.Alias == null ? MSP.TaskHelper.GetFieldName(fi.NativeType) : fi.Alias);
                // Each field header cell is named "FieldsArea\" plus the integer code of its
                // native type, formatted by XmlConvert, so the column can be found by field type.
                ws.AddNamedRange(@"FieldsArea\" + System.Xml.XmlConvert.ToString((int)fi.NativeType), r, col, r, col);
                ws.SetColumnWidth(col, 15);
                col++;
            }

            // Freezes the panes at the first field column and the first data row. The UID, name
            // and title rows stay visible while scrolling.
            ws.PaneLeft = resNameCol + 1;
            ws.PaneTop = r + 1;      // Далее распашем Т-образное окно

            // Remembers where the timescale block begins, because writeTasks places assignment
            // period values relative to this column.
            uint tsdLeftCol = col;

            // Разметка шкалы времени
            if (document.TimescaledArea != null)
            {
                // Each sub-period takes 1 column (reported), 2 columns (requested, reported) or 3
                // columns (requested, reported, deviation). The same count is rebuilt as gtShift
                // in writeTasks.
                foreach (Document.TimePeriod tp in document.TimescaledArea.SubPeriods)
                {
                    // The period start date goes in the row above the titles, named by the period
                    // dimension code, so that every period shares one name.
                    ws.SetCellValue(r - 1, col, tp.Start);
                    ws.SetCellStyle(r - 1, col, styleDateTitles);
                    ws.AddNamedRange(@"PeriodDates\" + System.Xml.XmlConvert.ToString((int)document.TimescaledArea.PeriodDimension),
                        r - 1, col, r - 1, col);
                    // The requested column exists only when a requested data type is set. It is 20
                    // wide and its title cell is named by the requested type code.
                    if (document.TimescaledArea.RequestedDataType != null)
                    {
                        ws.SetColumnWidth(col, 20);
                        writeTitle(ws, r, col, document.TimescaledArea.RequestedDataTitle);
                        ws.AddNamedRange(@"RequestedDataTitles\" + 
                            System.Xml.XmlConvert.ToString((int)document.TimescaledArea.RequestedDataType.Value), 
                            r, col, r, col);
                        col++;
                    }
                    // The reported column is always present. It gets the current col, which is one
                    // further right when a requested column was written.
                    ws.SetColumnWidth(col, 14);
                    writeTitle(ws, r, col, document.TimescaledArea.ReportedDataTitle);
                    ws.AddNamedRange(@"ReportedDataTitles\" +
                        System.Xml.XmlConvert.ToString((int)document.TimescaledArea.ReportedDataType),
                        r, col, r, col);
                    col++;
                    if (document.TimescaledArea.RequestedDataType != null)
                    {
                        // With deviation shown, the column range ending at the deviation column is
                        // set to outline level 1 and hidden, so it can be expanded with the
                        // outline buttons.
                        if (document.TimescaledArea.ShowDeviation)
                        {
                            Internal.Column deviationCol = ws.Columns[col-1, col];
                            deviationCol.OutlineLevel = 1;
                            deviationCol.Hidden = true;

                            writeTitle(ws, r, col, "Отклонение");
                            col++;
                        }
                        else
                        {
                            // Without deviation, the column just written (col - 1) is put at
                            // outline level 1 and hidden.
                            Internal.Column devPlaceCol = ws.Columns[col - 1, col - 1];
                            devPlaceCol.OutlineLevel = 1;
                            devPlaceCol.Hidden = true;
                        }
                    }
                }
            }


            // Task rows start directly under the title row.
            r++;

            // 3. Бежим вправо и вниз по задачам
            
            writeTasks(ws, r, taskNameCol, resNameCol, tsdLeftCol, document);

            // 4. Диапазоны именнованных назначений новых ресурсов на задачу и подзадачу.
            System.Collections.Generic.IEnumerable<Internal.CellRange> srcCellRanges =
                from nr in ws.NamedRanges
                where nr.Name.StartsWith(rangeNewAssignmentNames)
                from part in nr.Parts
                select part;
            // Data validation is added only when at least one new-assignment cell was named. All
            // those cells share one rule whose list source is the named formula defined on the
            // resource sheet.
            if(srcCellRanges.Any())
            {
                ws.DataValidations.Add(new Internal.DataValidation(srcCellRanges)
                {
                    AllowBlank = true,
                    ShowErrorMessage = true,
                    Formula1 = rangeResNamesSrc
                });
            }
                
            // 5. Лист с данными ресурсов:
            //      a. Список ресурсов для выбора,
            //      b. Динамический список имен ресурсов для именованных зон типа NewAssignmentNames.
            if (document.ResourceData != null)
            {
                // The resource sheet is created only when resource data exists, and it is written
                // after the task sheet.
                Internal.Worksheet resWs = new Internal.Worksheet(sheetResources, false);
                wb.Worksheets.Add(resWs);
                writeResourceData(document.ResourceData, resWs);
            }


            return wb;
        }

        /// <summary>
        /// Fills the resource sheet with UID, name and field columns, hidden blank rows for new
        /// resources, then one row per existing resource. It also adds a hidden helper column that
        /// gathers all non-empty names, top down, into the source of the dropdown list.
        /// </summary>
        static void writeResourceData(Document.ResourceDataInfo resData, Internal.Worksheet resWs)
        {
            // On this sheet the column layout is 2 UID (width 0, hidden), 3 name, and 4 onward for
            // resource fields.
            uint r = topRow;

            // Формируем список полей
            writeTitle(resWs, r, leftCol, "UID");
            resWs.SetColumnWidth(leftCol, 0);
            writeTitle(resWs, r, leftCol + 1, "Название ресурса");
            resWs.SetColumnWidth(leftCol + 1, 30);
            uint col = leftCol + 2;
            foreach (Document.FieldAreaInfo fi in resData.FieldsArea)
            {
                writeTitle(resWs, r, col, fi.Alias == null ? MSP.ResourceHelper.GetFieldName(fi.NativeType) : fi.Alias);
                resWs.AddNamedRange(@"ResFieldsArea\" + System.Xml.XmlConvert.ToString((int)fi.NativeType), r, col, r, col);
                resWs.SetColumnWidth(col, 15);
                col++;
            }


            r++;

            // Пустые строки для добавления новых ресурсов перед списком существующих.
            // Необходимо, чтобы имена были доступны для выпадающих списков
            uint topDataRow = r;
            // Blank rows for new resources come first, one for each unit of NewResources.Capacity.
            // They are styled as unlocked input, set to outline level 1 and hidden, and are named
            // together only when there is at least one.
            if (resData.NewResources != null)
            {
                for (int i = 1; i <= resData.NewResources.Capacity; i++)
                {
                    resWs.SetCellStyle(r, leftCol + 1, styleDetalization);
                    Internal.Row insRow = resWs.Rows[r];
                    insRow.OutlineLevel = 1;
                    insRow.Hidden = true;
                    r++;
                }
                if(resData.NewResources.Capacity > 0)
                    resWs.AddNamedRange(rangeNewResources, topDataRow, leftCol + 1, r - 1, leftCol + 1);
            }

            // Resource field values start at column 4, in the order of each resource's Fields.
            uint resFieldCol = leftCol + 2; // Относительно, куда пишем список ресурсов
            uint top = r;

            // Each existing resource takes one row: UID, name, then its fields written by
            // writeField.
            foreach(Document.ResourceInfo ri in resData.Resources)
            {
                resWs.SetCellValue(r, leftCol, ri.ID);
                resWs.SetCellValue(r, leftCol + 1, ri.Name);
                resFieldCol = leftCol + 2;
                foreach(Document.FieldInfo field in ri.Fields)
                {
                    writeField(resWs, r, resFieldCol, field);
                    resFieldCol++;
                }
                r++;
            }

            // Именованная область, содержащия Ids ресурсов
            uint bottom = r - 1;
            // The resource-UID name covers only existing resources, not the blank new-resource
            // rows above them.
            if (resData.Resources.Any())
                resWs.AddNamedRange(rangeResIds, top, leftCol, bottom, leftCol);

            // Динамический столбик со всеми именами по порядку id
            if (bottom >= topDataRow)
            {
                // The names range spans from the first blank input row to the last resource, so it
                // can contain gaps wherever new-resource rows were left empty.
                resWs.AddNamedRange(rangeResNames, topDataRow, leftCol + 1, bottom, leftCol + 1);

                // Принцип действия
                // 0. ResNames - столбец имен ресурсов
                // ROW()-ROW(ResNamesTmp) - смещение в ячейках до текущей
                // ROWS(ResNames)-COUNTBLANK(ResNames) - количество заполненных ячеек в именованном диапазоне
                // if смещение + 1 > ResNamesFilled then пустая ячейка
                // else ResNamesIndirectAddress

                const string tmpName = "ResNamesTmp";
                // Array formula for each helper cell. k = ROW()-ROW(ResNamesTmp)+1 is the cell's
                // 1-based position. Blank names map to a row past the range, so SMALL picks the
                // k-th non-blank row. Example: rows 3..7 holding blank, A, blank, B, C give 3
                // filled, so helper cells read A, B, C, "", "".
                string formula = string.Format("IF(ROW()-ROW({0})+1>"
                                                                + "ROWS(ResNames)-COUNTBLANK(ResNames)," /* Указатель за пределами заполненной области */
                                                                + "\"\"," /* Пустота */
                                               + "INDIRECT(ADDRESS(" /* Иначе, берем ячейку со смещением */
                                                                + "SMALL((IF(ResNames<>\"\",ROW(ResNames),ROW()+ROWS(ResNames))),ROW()-ROW({0})+1)," /* Смещение */
                                                                + "COLUMN(ResNames),4" /* local ref style */
                                                               + ")))", /* Конец INDIRECT */
                    tmpName);
                // The helper column is the first column after the resource fields. With 3 fields
                // that is 2 + 2 + 3 = column 7.
                uint colD = (uint)(leftCol + 2 + resData.FieldsArea.Count);
                // Every row from topDataRow to the last resource gets the same formula text,
                // because its position k comes from ROW() inside the formula.
                for (uint rowIndex = topDataRow; rowIndex <= r-1; rowIndex++)
                {
                    resWs.SetCellFormula(rowIndex, colD, formula, Internal.CellDataFormula.FormulaTypes.Array);
                    resWs.SetCellStyle(rowIndex, colD, formatText);
                }

                // The helper range is named with the very name the formula refers to, and that
                // name is added after the formula text is written.
                resWs.AddNamedRange(tmpName, topDataRow, colD, bottom, colD);

                // OFFSET anchors at the first helper cell. Its height is COUNTA of the helper
                // column (each formula cell counts) minus the blank names, which equals the number
                // of filled names. The list therefore has no trailing blanks.
                string src = "OFFSET(Ресурсы!$" + Internal.CellAddress.GetColumnName(colD) + "$"
                    + topDataRow + ",0,0,COUNTA(" + tmpName + ")-COUNTBLANK(ResNames))";
                // This is a named formula, not a cell range. The task sheet's validation uses it
                // through Formula1.
                resWs.AddNamedRange(rangeResNamesSrc, src);

                // Скрывается в последнюю очередь из чисто технических соображений
                Internal.Column resNamesCol = resWs.Columns[colD, colD];
                // Hides the helper column after it has been filled and named.
                resNamesCol.Hidden = true;
            }
        }

        #region Служебные методы

        /// <summary>
        /// Добавляет в вормат ячеек стили отображения форматов данных полей.
        /// </summary>
        /// <param name="wb"></param>
        static void addDataFormats(Internal.Workbook wb)
        {
            // All data formats except formatNumericRO set Locked = false, so their cells stay
            // editable when the sheet is protected.
            wb.AddStyle(formatText, new Internal.CellStyle()
            {
                Locked = false
            });
            wb.AddStyle(formatNumeric, new Internal.CellStyle()
            {
                NumberFormat = Internal.CellStyle.NumberFormats.Number_1,
                Locked = false
            });
            wb.AddStyle(formatPercent, new Internal.CellStyle()
            {
                NumberFormat = Internal.CellStyle.NumberFormats.Percent,
                Locked = false
            });
            wb.AddStyle(formatDate, new Internal.CellStyle()
            {
                NumberFormat = Internal.CellStyle.NumberFormats.Date,
                Locked = false
            });
            // Leaves Locked unset. writeTasks uses this format for the reported and deviation
            // cells, while requested cells use the unlocked numeric format.
            wb.AddStyle(formatNumericRO, new Internal.CellStyle()
            {
                NumberFormat = Internal.CellStyle.NumberFormats.Number_1
            });
        }

        /// <summary>
        /// Добавляет в вормат ячеек качественные стили.
        /// </summary>
        /// <param name="wb"></param>
        static void addStyles(Internal.Workbook wb)
        {
            // Заголовок
            wb.AddStyle(styleHeader, new Internal.CellStyle()
            {
                Font = new Internal.Font()
                {
                    Bold = true,
                    Size = 16,
                    Color = "#999999"
                }
            });
            // Первая строка таблицы
            wb.AddStyle(styleTitles, new Internal.CellStyle()
            {
                Font = new Internal.Font()
                {
                    Bold = true,
                    Color = "#000066"
                },
                Alignment = new Internal.Alignment()
                {
                    WrapText = true
                }
            });
            // Вторая строка таблицы
            wb.AddStyle(styleDateTitles, new Internal.CellStyle()
            {
                NumberFormat = Internal.CellStyle.NumberFormats.Date,
                Font = new Internal.Font()
                {
                    Bold = true,
                    Color = "#000066"
                }
            });
            // Гантт
            wb.AddStyle(styleGantt, new Internal.CellStyle()
            {
                BackgroundColor = "#84B1E8"
            });
            // Строка с назначением
            wb.AddStyle(styleAssignments, new Internal.CellStyle()
            {
                Font = new Internal.Font()
                {
                    Italic = true
                }
            });
            // Задачи детализации
            wb.AddStyle(styleDetalization, new Internal.CellStyle()
            {
                BackgroundColor = "#FFFEBD",
                Locked = false
            });
            // Строки новых назначений, которые можно добавить по ходу
            wb.AddStyle(styleNewAssignments, new Internal.CellStyle()
            {
                BackgroundColor = "#B8CCE4",
                Locked = false
            });
            // Суммарная задача
            wb.AddStyle(styleSummaryTask, new Internal.CellStyle()
            {
                Font = new Internal.Font()
                {
                    Bold = true
                }
            });
        }

        /// <summary>
        /// Writes one row per task, then its assignment rows, new-assignment input rows and
        /// detail-task input rows. Gantt fills and timescale values are placed by period, and the
        /// rows get outline levels that nest under the parent task. Finally it names the task-UID
        /// and assignment-UID columns over all the rows it wrote.
        /// </summary>
        static void writeTasks(Internal.Worksheet ws, uint r, uint taskNameCol, uint resNameCol, uint tsdLeftCol, Document.ExchangeDocument document)
        {
            // Remembers the first task row, so the UID named ranges can cover every row written
            // below it.
            uint tasksTop = r;
            foreach (Document.TaskInfo ti in document.Tasks)
            {
                uint top = r;
                uint col = leftCol;
                // A task row puts the task UID in column 2 and leaves column 3 empty. Assignment
                // rows do the reverse.
                ws.SetCellValue(r, col, ti.ID);
                col += 2;
                // The name goes in column 4 with outline symbols added for the task's level.
                // Summary tasks are shown in bold.
                ws.SetCellValue(r, col, OutlineCreator.AddOutlineSymbols(ti.Name, ti.OutlineLevel), false);
                if (ti.Summary)
                {
                    ws.SetCellStyle(r, col, styleSummaryTask);
                }
                col += 2;
                foreach (Document.FieldInfo f in ti.Fields)
                {
                    writeField(ws, r, col, f);
                    col++;
                }
                // Гантт
                uint gtShift = 1;
                // gtShift is the number of columns per period, so it must match the header loop: 1
                // plus 1 for requested plus 1 for deviation. Example: fields ending at column 9
                // with all three gives periods at 10..12, 13..15, and so on.
                if (document.TimescaledArea != null)
                {
                    if (document.TimescaledArea.RequestedDataType != null)
                    {
                        gtShift++;
                        if (document.TimescaledArea.ShowDeviation)
                        {
                            gtShift++;
                        }
                    }
                    foreach (Document.TimePeriod subPeriod in document.TimescaledArea.SubPeriods)
                    {
                        Document.TimePeriod tp = null;
                        // Single throws InvalidOperationException when the task has zero or
                        // several Gantt periods with this start date. Either case is caught and
                        // leaves the period unshaded.
                        try
                        {
                            tp = ti.GanttChart.Periods.Single(p => p.Start == subPeriod.Start);
                        }
                        catch (InvalidOperationException) 
                        {}

                        // A matching period fills all gtShift cells of that period with an empty
                        // string in the Gantt color, forming a bar across the task row.
                        if (tp != null)
                        {
                            for (byte i = 0; i < gtShift; i++)
                            {
                                ws.SetCellValue(r, col+i, string.Empty, true);
                                ws.SetCellStyle(r, col+i, styleGantt);
                            }
                        }
                        col += gtShift;
                    }
                }
                

                r++;
                // Assignment rows put the assignment UID in column 3, the resource name in column
                // 5 and the fields from column 6. The timescale block restarts at tsdLeftCol.
                foreach (Document.AssignmentInfo ai in ti.Assignments)     // Assignment`s loop
                {
                    col = leftCol + 1;
                    // ID Назначения
                    ws.SetCellValue(r, col, ai.ID);
                    col += 2;
                    ws.SetCellValue(r, col, ai.ResourceName);
                    ws.SetCellStyle(r, col, SpreadsheetWriter.styleAssignments);
                    col++;
                    foreach (Document.FieldInfo fAi in ai.Fields)
                    {
                        writeField(ws, r, col, fAi);
                        col++;
                    }
                    uint tsdAreaCol = tsdLeftCol; // Шкала времени
                    if (document.TimescaledArea != null)
                    {
                        foreach (Document.TimePeriod subPeriod in document.TimescaledArea.SubPeriods)
                        {
                            // Per period the offsets are: reported at the block start when there
                            // is no requested column, otherwise requested at +0, reported at +1
                            // and deviation at +2 when shown. A column value of 0 means the column
                            // is absent.
                            uint reportedCol = tsdAreaCol;
                            uint requestedCol = 0;
                            uint deviationCol = 0;
                            if (document.TimescaledArea.RequestedDataType != null)
                            {
                                requestedCol = tsdAreaCol;
                                reportedCol = tsdAreaCol + 1;
                                if (document.TimescaledArea.ShowDeviation)
                                {
                                    deviationCol = reportedCol + 1;
                                }
                            }

                            // Picks this assignment's values whose period start equals the
                            // sub-period start. Null values leave their cells empty.
                            IEnumerable<Document.TimescaledDataInfo> periodDatas =
                                    from tdi in ai.TimescaledData
                                    where tdi.Period.Start == subPeriod.Start
                                    select tdi;
                            foreach (Document.TimescaledDataInfo tdi in periodDatas)
                            {
                                if (tdi.Value != null)
                                {
                                    if (tdi.Type == Document.TimescaledDataInfo.TimescaledDataTypes.Requested)
                                    {
                                        ws.SetCellValue(r, requestedCol, (double)tdi.Value);
                                        ws.SetCellStyle(r, requestedCol, SpreadsheetWriter.formatNumeric);
                                    }
                                    else if (tdi.Type == Document.TimescaledDataInfo.TimescaledDataTypes.Reported)
                                    {
                                        ws.SetCellValue(r, reportedCol, (double)tdi.Value);
                                        ws.SetCellStyle(r, reportedCol, SpreadsheetWriter.formatNumericRO);
                                    }
                                }
                            }

                            // The deviation is a live formula, reported minus requested, in A1
                            // style. Example: reported in L and requested in K on row 12 give
                            // "L12-K12".
                            if (deviationCol != 0)
                            {
                                string devFormula = string.Concat(Internal.CellAddress.GetColumnName(reportedCol),
                                    r.ToString(), "-", Internal.CellAddress.GetColumnName(requestedCol), r.ToString());
                                ws.SetCellFormula(r, deviationCol, devFormula, Internal.CellDataFormula.FormulaTypes.Normal);
                                ws.SetCellStyle(r, deviationCol, SpreadsheetWriter.formatNumericRO);
                            }

                            tsdAreaCol += gtShift;
                        }
                    }

                    r++;
                }
                // Назначения для новых ресурсов на суммарную задачу - здесь нет интерактива
                uint newResTop = r;
                // Summary tasks get no new-assignment rows directly under them. Other tasks get
                // one unlocked resource-name row for each unit of NewAssignments.Capacity.
                if (!ti.Summary && ti.NewAssignments != null)
                {
                    // Создаем пустые строки для записи новых назначений
                    for (int ind = 1; ind <= ti.NewAssignments.Capacity; ind++)
                    {
                        ws.SetCellStyle(r, resNameCol, SpreadsheetWriter.styleNewAssignments);
                        // Each of these rows is named "NewAssignmentNames\" plus the task UID. The
                        // name is repeated for every row, and the validation step later collects
                        // the parts of all names with this prefix.
                        ws.AddNamedRange(@"NewAssignmentNames\" + System.Xml.XmlConvert.ToString(ti.ID), r, resNameCol, r, resNameCol);
                        r++;
                    }
                }
                // Each detail slot adds a task-name input row named "DetTaskNames\" plus the task
                // UID. It is followed by its own new-assignment rows, named with the task UID and
                // the 1-based slot number.
                if (ti.Detalization != null)
                {
                    for (int dInd = 1; dInd <= ti.Detalization.Capacity; dInd++)
                    {
                        ws.SetCellStyle(r, taskNameCol, SpreadsheetWriter.styleDetalization);
                        ws.AddNamedRange(@"DetTaskNames\" + System.Xml.XmlConvert.ToString(ti.ID), r, taskNameCol, r, taskNameCol);
                        r++;
                        // The detail sub-rows check only for null NewAssignments, so a summary
                        // task with detail slots still gets them.
                        if (ti.NewAssignments != null)
                        {
                            for (int ind = 1; ind <= ti.NewAssignments.Capacity; ind++)
                            {
                                ws.SetCellStyle(r, resNameCol, SpreadsheetWriter.styleNewAssignments);
                                ws.AddNamedRange(@"NewAssignmentNames\" + System.Xml.XmlConvert.ToString(ti.ID) + @"\"
                                    + System.Xml.XmlConvert.ToString(dInd), r, resNameCol, r, resNameCol);
                                r++;
                            }
                        }
                    }
                }

                // bottom is the task's last row. With no rows under the task it equals top.
                uint bottom = r - 1;

                // A task below the top level hides its own row one level up, so it folds into its
                // parent's group. Example: a level-2 task row gets outline level 1.
                if (ti.OutlineLevel > 1)
                {
                    // Сворачиваем строку задачи под родительскую
                    Internal.Row outUp = ws.Rows[top];
                    outUp.OutlineLevel = (byte)(ti.OutlineLevel - 1);
                    outUp.Hidden = true;
                }

                // Сворачиваем саму задачу
                for (uint t = top + 1; t < r; t++)
                {
                    // Every row under the task (assignments, new-assignment rows and detail rows)
                    // gets the task's own level and is hidden.
                    Internal.Row curRow = ws.Rows[t];
                    curRow.OutlineLevel = (byte)ti.OutlineLevel;
                    curRow.Hidden = true;
                }

                // Rows after the first new-assignment row go one level deeper. Example: a level-2
                // task with rows 13..17 after its assignments sets rows 14..17 to level 3.
                if (bottom > newResTop)
                {
                    // Подсворачиваем назначения на новый ресурс
                    for (uint t = newResTop + 1; t <= bottom; t++)
                    {
                        Internal.Row subRow = ws.Rows[t];
                        subRow.OutlineLevel = (byte)(ti.OutlineLevel + 1);
                        subRow.Hidden = true;
                    }
                }

            } // for (Document.TaskInfo ti in document.Tasks)

            // With no tasks, r - 1 would be one row above tasksTop, so the UID names are only
            // added when tasks exist. Both names span every task, assignment and input row.
            if (document.Tasks.Count > 0)
            {
                ws.AddNamedRange(rangeTaskIds, tasksTop, leftCol, r - 1, leftCol);
                ws.AddNamedRange(rangeAssnIds, tasksTop, leftCol + 1, r - 1, leftCol + 1);
            }
        }

        /// <summary>
        /// A column title is a string cell in the title style, which is bold, dark blue and wraps
        /// text.
        /// </summary>
        static void writeTitle(Internal.Worksheet ws, uint rowNum, uint colNum, string title)
        {
            ws.SetCellValue(rowNum, colNum, title, true);
            ws.SetCellStyle(rowNum, colNum, styleTitles);
        }

        /// <summary>
        /// Converts a field to a typed cell and picks its data format from the field type. A type
        /// not in the switch writes a null value with the text format. A Value whose runtime type
        /// does not match the cast throws InvalidCastException.
        /// </summary>
        static void writeField(Internal.Worksheet ws, uint rowNum, uint colNum, Document.FieldInfo field)
        {
            Internal.CellData value = null;
            string fieldValueFormat = formatText;

            switch (field.Type)
            {
                case Document.FieldInfo.Types.Text: 
                    value = new Internal.CellDataString((string)field.Value, false);
                    break;
                // Number, duration, work and cost values are all written as doubles with the
                // unlocked numeric format.
                case Document.FieldInfo.Types.Number:
                case Document.FieldInfo.Types.Duration:
                case Document.FieldInfo.Types.Work:
                case Document.FieldInfo.Types.Cost:
                    value = new Internal.CellDataNumeric((double)field.Value);
                    fieldValueFormat = formatNumeric;
                    break;
                case Document.FieldInfo.Types.Flag:
                    // Flags become the text "Да" or "Нет" instead of a boolean cell.
                    value = new Internal.CellDataString(((bool)field.Value) == true ? "Да" : "Нет", true);
                    break;
                case Document.FieldInfo.Types.Date:
                    value = new Internal.CellDataDate((DateTime)field.Value);
                    fieldValueFormat = formatDate;
                    break;
                case Document.FieldInfo.Types.Percent:
                    value = new Internal.CellDataNumeric((double)field.Value);
                    fieldValueFormat = formatPercent;
                    break;
            }

            // The value and the style are set separately. The style is always applied, even when
            // value stays null.
            ws.SetCellValue(rowNum, colNum, value);
            ws.SetCellStyle(rowNum, colNum, fieldValueFormat);
        }

        #endregion

    }
}
