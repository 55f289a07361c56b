/*
 * Builds one exchange document per recipient from the current MS Project file, following the
 * exchange schema passed to the base class. Create activates the project and asks getGroupsOfTasks
 * to split its tasks into recipient groups. The tasks can first be narrowed by the schema's
 * filter, and groups are formed by work resource or by curator field. Each document is then filled
 * by fillTasksRelatedData and fillResourceRelatedData: schema fields, assignments and timescaled
 * values over periods from splitPeriod, with values normalised by toFieldInfoValue. Several steps
 * read app.ActiveProject and the current view and filter, so they rely on Create activating the
 * project first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MSP = Microsoft.Office.Interop.MSProject;
using ED = ProjectCommunicator.ExchangeDocument;
using ExchSchema = ProjectCommunicator.ExchangeSchema;
using Galnevik.MSProjectHelper;
using ProjectCommunicator.Licensing;

namespace ProjectCommunicator
{
    /// <summary>
    /// Формирует структурированные данные об обмене информацией 
    /// </summary>
    public class ExchangeDocumentCreator : ExchangeDocsManager
    {
        /// <summary>
        /// Pairs a recipient with the tasks sent to it. GroupedBy stays null for the single group
        /// built when the schema has no task distribution.
        /// </summary>
        private class GroupOfTasks
        {
            public GroupOfTasks(IEnumerable<MSP.Task> tasks)
            {
                Tasks = tasks;
            }

            //кому предназначены
            public ExchangeDocument.DocRecipientInfo GroupedBy { get; set; }

            //задачи группы
            public IEnumerable<MSP.Task> Tasks { get; set; }
        } //GroupOfTasks

        /// <summary>
        /// Конструктор. Создает объект и задает значения полей.
        /// </summary>
        /// <param name="app">Текущее приложение MS Project</param>
        /// <param name="project">Текущий файл проекта</param>
        /// <param name="schema">Данные схемы обмена</param>
        public ExchangeDocumentCreator(MSP.Application app, MSP.Project project,
            ExchSchema.ExchangeSchema schema)
            : base(app, project, schema)
        {
        }

        /// <summary>
        /// Создает структурированные данные документов. Каждый документ ассоциируется с получателем.
        /// </summary>
        /// <returns>Список структурированных данных документов</returns>
        public List<ED.ExchangeDocument> Create()
        {
            List<ED.ExchangeDocument> exchDocuments = new List<ED.ExchangeDocument>();

            // The licensing check runs before the application state is changed, so if it throws
            // there is nothing to revert.
            Policy.CheckTaskQty(project);

            // Application state is changed here and put back in the finally block, also when an
            // exception is thrown in between.
            AppState state = AppState.Disable(false, true, false);
            try
            {
                // getGroupsOfTasks and the timescaled-period code read app.ActiveProject (view,
                // filter, start and finish), so the target project is made active first.
                if (app.ActiveProject != project)
                {
                    // выбор проекта
                    ((MSP._IProjectDoc)project).Activate();
                }
                // Each group yields exactly one document, so a distribution that produces no
                // groups makes Create return an empty list.
                foreach (ExchangeDocumentCreator.GroupOfTasks group in getGroupsOfTasks())
                {
                    ED.ExchangeDocument exchDoc = new ED.ExchangeDocument();
                    // Null when the schema has no task distribution, because the single group then
                    // has no recipient.
                    exchDoc.Recipient = group.GroupedBy;
                    exchDoc.ProjectName = project.Name;
                    exchDoc.SchemaName = schema.Name;
                    exchDoc.ReporterInstruction = schema.ReporterInstruction;
                    // The document is added before it is filled, and the fill methods write into
                    // this same instance. Every document receives all project resources, not only
                    // those of its group.
                    exchDocuments.Add(exchDoc);

                    // 1. Заполняем описания видов выгружаемых данных
                    // (задачи)
                    fillTasksRelatedData(exchDoc, group.Tasks);
                    // (ресурсы)
                    fillResourceRelatedData(exchDoc, project.Resources.Cast<MSP.Resource>());
                }
            }
            finally
            {
                AppState.Revert(state);
            }

            return exchDocuments;
        } //Create

        /// <summary>
        /// Разбивает задачи проекта на группы, сгруппированные по получателям, которым они назначены
        /// </summary>
        /// <returns>Список групп задач</returns>
        private List<GroupOfTasks> getGroupsOfTasks()
        {
            List<GroupOfTasks> groups = new List<GroupOfTasks>();

            // Without a schema filter the whole project task collection is used. It can contain
            // null entries for blank rows, which later steps skip.
            MSP.Tasks tasks = project.Tasks;

            if (schema.TaskFilter != null)
            {//фильтруем задачи в соответствии с правилами схемы
                // The current view is saved so it can be put back after the task sheet has been
                // used for filtering and selection.
                string currView = app.ActiveProject.CurrentView;
                // 1-ый вид с таблицей
                app.ViewApplyEx(Type.Missing, Type.Missing, Type.Missing, Type.Missing, MSP.PjViewType.pjTaskSheet);

                // Saved so the filter that was active can be applied again afterwards. The
                // comparison with the schema filter name ignores case.
                string currFilter = app.ActiveProject.CurrentFilter;
                //если фильтр схемы не является текущим, применяем фильтр
                if (!string.Equals(currFilter, schema.TaskFilter.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The schema filter is applied only to collect the tasks it shows. The
                    // previous filter is applied again straight away. When the schema filter is
                    // already current, the tasks it shows are collected without reapplying it.
                    app.FilterApply(schema.TaskFilter.Name, Type.Missing, Type.Missing, Type.Missing);
                    // Selecting all rows of the filtered task sheet turns the tasks the filter
                    // shows into a Tasks collection.
                    app.SelectAll();
                    tasks = app.ActiveSelection.Tasks;
                    app.FilterApply(currFilter, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                {
                    app.SelectAll();
                    tasks = app.ActiveSelection.Tasks;
                }
                //возвращаем исходный вид
                app.ViewApply(currView, Type.Missing, Type.Missing);
            }

            if (schema.TaskDistribution != null)
            {
                // An unrecognised distribution type falls through to default and adds no groups.
                switch (schema.TaskDistribution.Type)
                {
                    case ExchSchema.TaskDistributionTypes.WorkResource:
                        // By default, every work resource that has at least one assignment becomes
                        // a recipient.
                        IEnumerable<MSP.Resource> workResources = project.Resources.Cast<MSP.Resource>().
                            Where(r => r.Assignments.Count > 0 && r.Type == MSP.PjResourceTypes.pjResourceTypeWork);
                        if (schema.TaskDistribution.DistributionList != null)
                        {
                            // With a distribution list, the default set is replaced. Any project
                            // resource whose name matches a list entry, ignoring case, is taken,
                            // whatever its type or assignment count.
                            workResources = project.Resources.Cast<MSP.Resource>().Where(r =>
                                schema.TaskDistribution.DistributionList.Any(rt => rt.Name.ToUpper() == r.Name.ToUpper()));
                        }

                        foreach (MSP.Resource res in workResources)
                        {
                            // Tasks are matched to the resource by Guid across all of their
                            // assignments. A resource with no matching task still gets a group
                            // with an empty list.
                            IEnumerable<MSP.Task> resTasks = tasks.Cast<MSP.Task>().
                                Where(t => t != null && t.Assignments.Cast<MSP.Assignment>().Any(a => a.Resource.Guid == res.Guid));

                            // Copying into a list fixes the result, so later enumeration does not
                            // rerun the query over the COM collections.
                            List<MSP.Task> rTasks = new List<MSP.Task>();
                            foreach (MSP.Task t in resTasks)
                            {
                                rTasks.Add(t);
                            }
                            groups.Add(new ExchangeDocumentCreator.GroupOfTasks(rTasks) { GroupedBy = new ED.DocRecipientResource(res) });
                        }
                        break;
                    case ExchSchema.TaskDistributionTypes.Curator:
                        // Keyed by the exact curator text. Tasks keep their collection order
                        // within each curator's list.
                        Dictionary<string, List<MSP.Task>> curatorGroups = new Dictionary<string, List<MSP.Task>>();
                        foreach (MSP.Task t in tasks)
                        {
                            if (t != null)
                            {
                                // The curator is read as text from the task field named in the
                                // schema. A blank or whitespace-only value puts the task in no
                                // group.
                                string curatorEmail = t.GetField(schema.TaskDistribution.CuratorField);

                                if (curatorEmail.Trim() != string.Empty)
                                {
                                    //проверяем, что кураторы относятся к получателям (в свойстве TaskDistribution.DistributionList))
                                    if (schema.TaskDistribution.DistributionList != null &&
                                        schema.TaskDistribution.DistributionList.
                                        Where(rt => rt.Name == curatorEmail).Count() <= 0)
                                    {
                                        // Unlike the resource-name match above, this check
                                        // compares the curator text with list names using exact,
                                        // case-sensitive equality. A list entry that differs only
                                        // in case therefore drops the task.
                                        continue;
                                    }

                                    List<MSP.Task> curatorTasks;
                                    // A curator's first task creates the list and registers it.
                                    // Later tasks append to that same list.
                                    if (curatorGroups.ContainsKey(curatorEmail))
                                    {
                                        curatorTasks = curatorGroups[curatorEmail];
                                    }
                                    else
                                    {
                                        curatorTasks = new List<MSP.Task>();
                                        curatorGroups.Add(curatorEmail, curatorTasks);
                                    }

                                    curatorTasks.Add(t);
                                }
                            }
                        }
                        foreach (KeyValuePair<string, List<MSP.Task>> curGroup in curatorGroups)
                        {
                            groups.Add(new ExchangeDocumentCreator.GroupOfTasks(curGroup.Value) { GroupedBy = new ED.DocRecipientCurator(curGroup.Key) });
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // With no distribution, all tasks but blank rows go into one group that has no
                // recipient.
                groups.Add(new ExchangeDocumentCreator.GroupOfTasks(tasks.Cast<MSP.Task>().Where(t => t != null)));
            }

            return groups;
        } //getGroupsOfTasks

        #region Заполнение ExchangeDocument

        /// <summary>
        /// Заполняет сведения о ресурсах
        /// </summary>
        /// <param name="doc">Структурированные данные документа</param>
        /// <param name="exportedResources">Экспортируемые ресурсы</param>
        private void fillResourceRelatedData(ED.ExchangeDocument doc, IEnumerable<MSP.Resource> exportedResources)
        {
            // Resource data is built only when the schema asks for new assignments or new
            // resources. Otherwise ResourceData is left unset.
            if ((schema.NewAssignments != null) || (schema.NewResources != null))
            {
                doc.ResourceData = new ED.ResourceDataInfo();

                //Выбранные поля ресурсов
                MSP.PjField[] rFields = new MSP.PjField[]{
                        MSP.PjField.pjResourceType,
                        MSP.PjField.pjResourceMaterialLabel,
                        MSP.PjField.pjResourceInitials,
                    };

                //Описание полей ресурсов
                var extRFfields = rFields.Select(f => new { Name = Galnevik.MSProjectHelper.ResourceHelper.GetFieldName(f), Const = f });
                // The header lists the three fixed resource fields. Each resource below stores its
                // values in the same order, so header and rows line up by position.
                doc.ResourceData.FieldsArea.AddRange(extRFfields.Select(f => new ED.FieldAreaInfo(f.Name, f.Const)));

                ED.ResourceInfo docRes;
                foreach (MSP.Resource srcRes in exportedResources)
                {
                    docRes = new ED.ResourceInfo()
                    {
                        Name = srcRes.Name,
                        ID = srcRes.UniqueID,
                    };
                    //Выбранные данные ресурса
                    docRes.Fields.AddRange(extRFfields.Select(f => new ED.FieldInfo(f.Name, ResourceHelper.GetFieldValue(srcRes, f.Const), f.Const)));
                    doc.ResourceData.Resources.Add(docRes);
                }

                if (schema.NewResources != null)
                {
                    // Capacity is copied from the schema once per document, not per resource.
                    doc.ResourceData.NewResources = new ED.NewResourcesInfo() { Capacity = schema.NewResources.Capacity };
                }
            }
        }

        /// <summary>
        /// Заполняет сведения о задачах
        /// </summary>
        /// <param name="doc">Структурированные данные документа</param>
        /// <param name="exportedTasks">Экспортируемые задачи</param>
        private void fillTasksRelatedData(ED.ExchangeDocument doc, IEnumerable<MSP.Task> exportedTasks)
        {
            //данные по отдельным полям задачи
            if (schema.Fields != null)
            {
                // The header uses each schema field's alias and type. Every task's Fields list is
                // filled later in the same order.
                foreach (ExchangeSchema.FieldSettings field in schema.Fields)
                {
                    doc.FieldsArea.Add(new ED.FieldAreaInfo(field.Alias, field.Type));
                }
            }

            //периоды с интервалом (необходимы для вида данных ТСД)
            List<ED.TimePeriod> tsdPeriods = new List<ED.TimePeriod>();
            //настройки выгрузки (ТСД)
            if ((schema.AssignmentsData != null) && (schema.AssignmentsData.TimescaledData != null))
            {
                ExchangeSchema.TimescaledDataSettings tsdSettings = schema.AssignmentsData.TimescaledData;
                //определяем границы периодов (ТСД)
                DateTime tsdStart, tsdFinish;
                // The type comparison is exact. Only CustomDuration and EntireProjectDuration are
                // accepted; any other Duration type, including a subclass, raises
                // InvalidSchemaSettingsException.
                if (tsdSettings.Duration.GetType() == typeof(ExchangeSchema.CustomDuration))
                {
                    ExchangeSchema.CustomDuration tsdDuration = (ExchangeSchema.CustomDuration)tsdSettings.Duration;
                    tsdStart = tsdDuration.Start;
                    tsdFinish = tsdDuration.Finish;
                }
                else if (tsdSettings.Duration.GetType() == typeof(ExchangeSchema.EntireProjectDuration))
                {
                    // Uses the active project, which Create has made the target project.
                    tsdStart = (DateTime)app.ActiveProject.ProjectStart;
                    tsdFinish = (DateTime)app.ActiveProject.ProjectFinish;
                }
                else
                {
                    throw new ExchangeSchema.InvalidSchemaSettingsException();
                }

                // The same period list is reused for every task in this document, both for Gantt
                // periods and for assignment values.
                tsdPeriods = splitPeriod(tsdStart, tsdFinish, tsdSettings.Dimension);
                ED.TSDAreaInfo tsdArea = new ED.TSDAreaInfo()
                {
                    SubPeriods = tsdPeriods,
                    PeriodDimension = tsdSettings.Dimension
                };
                // tsdSettings.ResourceData is read without a null check, so the schema must supply
                // it whenever timescaled data is configured.
                if (tsdSettings.ResourceData.ReportedData != null)
                {
                    tsdArea.ReportedDataType = tsdSettings.ResourceData.ReportedData.Type;
                    tsdArea.ReportedDataTitle = AssignmentHelper.GetFieldName(tsdSettings.ResourceData.ReportedData.Type);
                }
                // ShowDeviation is recorded only when requested data is configured.
                if (tsdSettings.ResourceData.RequestedData != null)
                {
                    tsdArea.RequestedDataType = tsdSettings.ResourceData.RequestedData.Type;
                    tsdArea.RequestedDataTitle = AssignmentHelper.GetFieldName(tsdSettings.ResourceData.RequestedData.Type);
                    tsdArea.ShowDeviation = tsdSettings.ResourceData.ShowDeviation;
                }

                doc.TimescaledArea = tsdArea;
            }

            //выбираем выгружаемые данные
            foreach (MSP.Task t in exportedTasks)
            {
                // Tasks are added as a flat list in group order. Outline level and the summary
                // flag carry the hierarchy.
                ED.TaskInfo taskInfo = new ED.TaskInfo(t.UniqueID, t.Name, t.OutlineLevel, (bool)t.Summary);
                doc.Tasks.Add(taskInfo);

                //выбранные поля задачи
                if (schema.Fields != null)
                {
                    foreach (ExchangeSchema.FieldSettings field in schema.Fields)
                    {
                        // The task overload passes no resource type, so Work values are always
                        // converted from minutes.
                        taskInfo.Fields.Add(createFieldInfo(t, field.Type, field.Alias));
                    }
                }

                //данные ресурса
                if (schema.AssignmentsData != null)
                {
                    //TSD
                    var tsd = schema.AssignmentsData.TimescaledData;

                    //распределения ресурсов по задачам
                    IEnumerable<MSP.Assignment> matchedAssigns = t.Assignments.Cast<MSP.Assignment>();

                    // With no search condition, or with a condition of any other type, every
                    // assignment of the task is kept.
                    IEnumerable<MSP.Assignment> assignments = matchedAssigns;
                    // условие на назначения по именам ресурсов или группам ресурсов
                    if (schema.AssignmentsData.SearchCondition != null) //определенное правилом
                    {
                        ExchSchema.AssignmentsSearchCase searchCondition = schema.AssignmentsData.SearchCondition;
                        if (searchCondition.GetType() == typeof(ExchSchema.ResourceNamesCase))
                        {
                            ExchSchema.ResourceNamesCase resNamesCondition = (ExchSchema.ResourceNamesCase)searchCondition;
                            // Exact, case-sensitive match of the assignment's resource name
                            // against the listed names.
                            assignments = matchedAssigns.Where(a => resNamesCondition.Names.Contains(a.ResourceName));

                        }
                        else if (searchCondition.GetType() == typeof(ExchSchema.ResourceGroupsCase))
                        {
                            ExchSchema.ResourceGroupsCase resGroupCondition = (ExchSchema.ResourceGroupsCase)searchCondition;
                            // Matches the resource's Group text exactly as stored.
                            assignments = matchedAssigns.Where(a => resGroupCondition.GroupNames.Contains(a.Resource.Group));
                        }
                    }

                    //отбираем периоды, попадающих на задачу
                    if (tsd != null)
                    {
                        taskInfo.GanttChart = new ED.GanttChartInfo();
                        // Times are dropped so periods are compared by whole days. For example, a
                        // task from Tue 10:00 to Thu 11:00 becomes Tue to Thu.
                        DateTime taskStart = ((DateTime)t.Start).Date;
                        DateTime taskFinish = ((DateTime)t.Finish).Date;
                        // A period is kept when it lies inside the task, contains the task's start
                        // day, or contains its finish day. With weekly periods and a task crossing
                        // two weeks, the first week matches through the start test and the second
                        // through the finish test. A single period spanning the whole task matches
                        // through the start test.
                        IEnumerable<ED.TimePeriod> gPeriods = tsdPeriods.Where(p =>
                            (p.Start >= taskStart && p.Finish <= taskFinish) ||  // (p.Start - этот день, p.Finish - следующий день, taskStart - 10:00, taskFinish - 11:00)
                            (p.Start <= taskStart && p.Finish >= taskStart) ||   // если просто если (p.Start >= taskStart && p.Finish <= taskFinish) ||, то какой-то период не попадает в вывод
                            (p.Start <= taskFinish && p.Finish >= taskFinish));

                        taskInfo.GanttChart.Periods.AddRange(gPeriods);
                    }

                    foreach (MSP.Assignment assn in assignments)
                    {
                        ED.AssignmentInfo assnInfo = new ED.AssignmentInfo(assn.UniqueID, assn.ResourceName);
                        taskInfo.Assignments.Add(assnInfo);
                        // Assignment fields reuse the schema's task field list and are written
                        // only when ShowFields is set.
                        if (schema.Fields != null && schema.AssignmentsData.ShowFields)
                        {
                            foreach (ExchangeSchema.FieldSettings field in schema.Fields)
                            {
                                assnInfo.Fields.Add(createFieldInfo(assn, field.Type, field.Alias));
                            }
                        }

                        if (tsd != null)
                        {
                            // Values are read for every period of the document, not only those
                            // kept in the Gantt chart. With both kinds configured, each period
                            // adds a reported entry and then a requested entry, so 4 weekly
                            // periods give 8 entries.
                            foreach (ED.TimePeriod period in tsdPeriods)
                            {
                                // формируем только нужные типы данных
                                if (tsd.ResourceData.ReportedData != null)
                                {
                                    ED.TimescaledDataInfo tsdInfo = createTimescaledDataInfo(assn, period, (int)tsd.ResourceData.ReportedData.Type,
                                        ED.TimescaledDataInfo.TimescaledDataTypes.Reported);
                                    assnInfo.TimescaledData.Add(tsdInfo);
                                }
                                if (tsd.ResourceData.RequestedData != null)
                                {
                                    ED.TimescaledDataInfo tsdInfo = createTimescaledDataInfo(assn, period, (int)tsd.ResourceData.RequestedData.Type,
                                        ED.TimescaledDataInfo.TimescaledDataTypes.Requested);
                                    assnInfo.TimescaledData.Add(tsdInfo);
                                }
                            }
                        }
                    }
                }

                //задание на распределение ресурсов
                if (schema.NewAssignments != null)
                {
                    // Capacity is copied from the schema onto each task.
                    taskInfo.NewAssignments = new ED.NewAssignmentsInfo() { Capacity = schema.NewAssignments.Capacity };
                }

                //задание на детализацию (раскрытие) работы
                if (schema.TaskDetalization != null)
                {
                    taskInfo.Detalization = new ED.DetalizationInfo() { Capacity = schema.TaskDetalization.Capacity };
                }
            }
        } //fillTasksRelatedData

        /// <summary>
        /// Создает описание данных ресурса
        /// </summary>
        /// <param name="assn">Назначение ресурса</param>
        /// <param name="period">Временной отрезок</param>
        /// <param name="dataType">Вид данных</param>
        /// <param name="dataKind">Тип данных (отчетные, требуемые)</param>
        /// <returns>Описание данных ресурса</returns>
        private ED.TimescaledDataInfo createTimescaledDataInfo(MSP.Assignment assn, ED.TimePeriod period,
            int dataType, ED.TimescaledDataInfo.TimescaledDataTypes dataKind)
        {
            ED.TimescaledDataInfo tsdInfo = null;
            // Reported and Requested each map to their own info class, built over the given
            // period.
            switch (dataKind)
            {
                case ED.TimescaledDataInfo.TimescaledDataTypes.Reported:
                    tsdInfo = new ED.ReportedDataInfo(period);
                    break;
                case ED.TimescaledDataInfo.TimescaledDataTypes.Requested:
                    tsdInfo = new ED.RequestedDataInfo(period);
                    break;
            }
            // The value for the period's start, finish and dimension is read through
            // TimescaledDataAdapter. The int dataType is cast back to the timescaled data enum for
            // the read.
            tsdInfo.Value = TimescaledDataAdapter.Read(period.Start, period.Finish, period.Dimension,
                                assn, (MSP.PjAssignmentTimescaledData)dataType);
            return tsdInfo;
        } //createTimescaledDataInfo

        /// <summary>
        /// Создает описание данных поля задачи
        /// </summary>
        /// <param name="task">Задача</param>
        /// <param name="field">Поле задачи</param>
        /// <param name="alias">Альтернативное название поля</param>
        /// <returns>Описание данных поля задачи</returns>
        private ED.FieldInfo createFieldInfo(MSP.Task task, MSP.PjField field, string alias)
        {
            // The type is derived from the task field and decides the conversion in
            // toFieldInfoValue.
            ED.FieldInfo.Types type = ED.FieldInfo.GetFieldType(field);
            var value = toFieldInfoValue(TaskHelper.GetFieldValue(task, field), type, null);
            return new ED.FieldInfo(alias, value, field, type);
        }

        /// <summary>
        /// Создает описание данных поля назначения
        /// </summary>
        /// <param name="assn">Назначение ресурса</param>
        /// <param name="taskField">Поле задачи</param>
        /// <param name="alias">Альтернативное название поля</param>
        /// <returns>Описание данных поля назначения</returns>
        private ED.FieldInfo createFieldInfo(MSP.Assignment assn, MSP.PjField taskField, string alias)
        {
            // Defaults that remain when the lookup below fails: Text type and a null value.
            ED.FieldInfo.Types type = ED.FieldInfo.Types.Text;
            Object value = null;
            // Any exception while mapping, reading or converting is swallowed. If the mapping
            // fails, the defaults remain; if a later step fails, the derived type stays and the
            // value is null.
            try
            {
                // The assignment is read through the assignment field that corresponds to the
                // schema's task field.
                MSP.PjAssignmentField aField = AssignmentHelper.GetFieldConstant(taskField);
                type = ED.FieldInfo.GetFieldType(aField);
                // The resource type is passed so that material assignments keep their Work value
                // unconverted.
                value = toFieldInfoValue(
                    AssignmentHelper.GetFieldValue(assn, aField),
                    type,
                    assn.ResourceType);
            }
            catch
            { }
            // The original task field is stored, not the assignment field, so task and assignment
            // entries carry the same field id.
            return new ED.FieldInfo(alias, value, taskField, type);
        }

        /// <summary>
        /// Переводит данные о значении поля в формат для передачи
        /// </summary>
        /// <param name="mspFieldValue">Значение поля</param>
        /// <param name="type">Тип поля</param>
        /// <returns>Значение в формате для передачи</returns>
        private Object toFieldInfoValue(Object mspFieldValue, ED.FieldInfo.Types type, MSP.PjResourceTypes? assnType = null)
        {
            // Types other than the three below pass through unchanged.
            Object value = mspFieldValue;
            switch (type)
            {
                case ED.FieldInfo.Types.Percent:
                    // Percent arrives as a short and becomes a fraction. For example, 75 becomes
                    // 0.75.
                    value = ((((short)value) / 100.0));
                    break;
                case ED.FieldInfo.Types.Duration:
                    // Duration arrives as int minutes and is converted to the project's default
                    // duration units through MinutesToUnits.
                    value = ApplicationHelper.MinutesToUnits((double)(int)value, project.DefaultDurationUnits, project);
                    break;
                case ED.FieldInfo.Types.Work:
                    // если по матмоделям в выгружае6мом поле работа
                    // тл преобразуем из мимнут в единицы измерения работ
                    // для материальных ресурсов нет - материалы измеряются не во времени
                    if (!assnType.HasValue || assnType.Value == MSP.PjResourceTypes.pjResourceTypeWork)
                        value = ApplicationHelper.MinutesToUnits((double)value, project.DefaultWorkUnits, project);
                    break;
            }
            return value;
        } // toFieldInfoValue

        #endregion заполнение документа

        /// <summary>
        /// Разбивает период на интервалы
        /// </summary>
        /// <param name="periodStart">Время начала периода</param>
        /// <param name="periodFinish">Время окончания периода</param>
        /// <param name="dimension">Интервал разбиения</param>
        /// <returns>Список периодов с интервалами, достаточными для охвата исходного периода</returns>
        private List<ED.TimePeriod> splitPeriod(DateTime periodStart, DateTime periodFinish, ExchSchema.TimescaledPeriodDimensions dimension)
        {
            List<ED.TimePeriod> splitPeriods = new List<ED.TimePeriod>();

            DateTime start = periodStart;
            // end holds the start of the next period to build. Each case aligns it to the start of
            // the interval that contains periodStart.
            DateTime end = DateTime.MinValue;
            switch (dimension)
            {
                case ExchSchema.TimescaledPeriodDimensions.Day:
                    // Daily periods start at periodStart itself, time of day included.
                    end = start;
                    break;
                case ExchSchema.TimescaledPeriodDimensions.Week:
                    // сдвигаем на понедельник
                    end = start.AddDays(-(((int)start.DayOfWeek + 6) % 7));
                    break;
                case ExchSchema.TimescaledPeriodDimensions.Month:
                    // Month and year alignment drop the time of day.
                    end = new DateTime(start.Year, start.Month, 1);
                    break;
                case ExchSchema.TimescaledPeriodDimensions.Year:
                    end = new DateTime(start.Year, 1, 1);
                    break;
            }

            // Periods are added until the next one would start after periodFinish, so the last
            // period may end past it. If the aligned start already lies after periodFinish, the
            // list is empty.
            while (end <= periodFinish)
            {
                ED.TimePeriod newPeriod = new ED.TimePeriod(end, dimension);
                // The next period begins the day after this one's Finish, so the periods run back
                // to back.
                end = newPeriod.Finish.AddDays(1);
                splitPeriods.Add(newPeriod);
            }
            return splitPeriods;
        } //splitPeriod
    } //ExchangeDocumentCreator
}
