/*
 * Imports an estimate file in the ARPS format into the active Microsoft Project plan. The public
 * entry points refresh culture data, settle the import settings through a dialog or the defaults,
 * and create one importer whose doImport does the whole job. doImport checks the file and reads it
 * into an ARPS buffer. It then walks the records, turning chapters into outline headers, tasks
 * into chained tasks and resource records into assignments on the latest task. Finishing each task
 * waits until the next task, chapter or null record, and all warnings collect in one log that is
 * shown and flushed at the end.
 */
using System;
using System.Windows.Forms;

using Microsoft.Office.Interop.MSProject;

using Galnevik.MSProjectHelper;
using System.IO;
using System.Text;

namespace ProjectCommunicator.Smeta
{
	public class SmetaImporter
	{
        internal const double MaxDuration = 176.0;

        #region Константы
        private const string msgFileOpenErr = "Не удалось открыть смету:\r\n";
        #endregion
        #region Данные
        /// <summary>
        /// Created in doImport once the resource manager exists; it gets this importer's log, so
        /// its messages land in the same result window.
        /// </summary>
        private AssignmentManager assnManager;
        private OperationLog log;
        #endregion

        #region Конструкторы

        /// <summary>
        /// Only Import and ImportByDefault create instances, one per import run, so each run starts
        /// with a new log.
        /// </summary>
        private SmetaImporter()
        {
            log = new OperationLog();
        }

        #endregion Конструкторы
        #region Публичные статические методы

        /// <summary>
        /// Загружает смету - показывает диалог с настройками и запускает добавление задач и ресурсов.
        /// </summary>
        /// <param name="path">Путь к смете</param>
        public static void Import(string path)
        {
            // производим засвоение локали MSP по данным из сметы
            MSPCulture.Instance.Update();

            //Показать диалог с настройками
            FrmSmetaSettings frm = new FrmSmetaSettings();
            // Cancelling the settings dialog skips the import, and no importer is created.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                SmetaImporter smeta = new SmetaImporter();
                smeta.doImport(path);
            }
        }

        /// <summary>
        /// Эту функцию следует использовать вместо Import, когда смета загружается с настройками по умолчанию.
        /// Например, смета грузится следом за агентом, а не вызывается из меню.
        /// Отличается только тем, что не вызывает формы.
        /// </summary>
        /// <param name="path"></param>
        public static void ImportByDefault(string path)
        {
            // производим засвоение локали MSP по данным из сметы
            MSPCulture.Instance.Update();

            // Replaces the settings with a fresh default object; the settings file is neither read
            // nor written.
            SmetaSettingsManager.LoadDefaults();

            SmetaImporter smeta = new SmetaImporter();
            smeta.doImport(path);
        }

        #endregion Публичные методы

        /// <summary>
        /// A negative volume is logged and flipped to its absolute value through the ref parameter;
        /// zero is logged but kept. Example: -12.5 becomes 12.5 with one warning.
        /// </summary>
        private static void checkVolume(ref double workVol, string taskName, OperationLog log)
        {
            if (workVol < 0)
            {
                log.TraceEvent(SmetaEvents.WarningNegativeVolume, taskName);
                workVol = -workVol;
            }
            else if (workVol == 0)
            {
                log.TraceEvent(SmetaEvents.WarningZeroVolume, taskName);
            }
        }
        /// <summary>
        /// Проверяет, что указанный файл можно открыть для чтения.
        /// </summary>
        /// <param name="filename">Путь к файлу</param>
        /// <returns>true - файл доступен для чтения, false - невозможно прочесть файл</returns>
        private static bool fileReadable(string filename)
        {
            try
            {
                // The probe uses code page 866, and reading one line is enough to show that the
                // file opens. An empty file reads null without throwing and still counts as
                // readable.
                using (StreamReader reader = new StreamReader(filename, Encoding.GetEncoding(866)))
                {
                    reader.ReadLine();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #region Приватные методы

        /// <summary>
        /// Функция, непосредственно импортирующая смету в проект.
        /// Создаёт разделы и задачи, назначает задачам ресурсы и объёмы работ.
        /// </summary>
        /// <param name="path">Путь к смете</param>
        private void doImport(string path)
        {
            Project proj = PBApp.MSPApp.ActiveProject;

            // A null manager ends the import before the application state is disabled, so this
            // path needs no revert.
            ResourceManager resManager = ResourceManager.Create(proj, "Не удалось загрузить смету в текущий проект, поскольку он содержит ");
            if (resManager == null)
            {
                return;
            }
            assnManager = new AssignmentManager(resManager, log);

            // A non-empty resource sheet needs confirmation, and Cancel returns, also before
            // anything is disabled.
            if (proj.Resources.Count > 0)
            {
                if (MessageBox.Show("Лист ресурсов проекта не пустой. \r\n" +
                                    "В случае совпадения кодов из сметы с кодами существующих в проекте ресурсов, будут использоваться ресурсы из проекта."
                                    ,
                                    "PlanBridge", MessageBoxButtons.OKCancel, MessageBoxIcon.Information)
                                    == DialogResult.Cancel)
                {
                    return;
                }
            }

            // From here on every exit calls AppStateManager.RevertLast: the unreadable-file
            // branch, each buffer-reading catch and the finally block around the record loop.
            AppStateManager.Disable(true, true, true);

            log.TraceEvent(SmetaEvents.SmetaStart, path);

            //Проверка возможности чтения файла
            if (!fileReadable(path))
            {
                // дополнительно: вывод сообщения об ошибке
                MessageBox.Show(msgFileOpenErr + path, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                AppStateManager.RevertLast();

                // As on the normal path, the log window appears only when something was logged,
                // and the log is flushed before returning.
                if (!log.IsEmpty)
                {
                    FrmOperationResult fErrorResult = new FrmOperationResult("Результат импорта сметы", log);
                    fErrorResult.ShowDialog();
                }

                log.Flush();
                return;
            }

            //Назначения
            int mainLevel = 0;
            // By default new rows go after the last task. Example: with 40 tasks the first new row
            // gets ID 41.
            int id = proj.Tasks.Count + 1;
            Task capTsk = null;
            try
            {
                // Any exception while reading the active cell leaves capTsk null, so the import
                // appends at the end from outline level 0.
                capTsk = PBApp.MSPApp.ActiveCell.Task;
            }
            catch (Exception) { }
            if (capTsk != null)
            {
                // With a selected task, the estimate is inserted right below it and nested
                // relative to its outline level. A selected task that is not a summary also has
                // its cost reset to 0.
                mainLevel = capTsk.OutlineLevel;
                id = capTsk.ID + 1;
                if (!capTsk.Summary)
                    capTsk.Cost = 0.0;
            }

            ARPS.Reader reader = new ARPS.Reader(path);

            ARPS.Buffer sb;
            try
            {
                // The buffer is built from the reader before any record is processed. The two
                // duplicate-limit exceptions get their own messages; any other failure is logged,
                // reported through WebInformer and shown as a possible format mismatch.
                sb = new ARPS.Buffer(reader);
            }
            catch (ARPS.Buffer.TooManyDuplicateCodesException exc)
            {
                AppStateManager.RevertLast();
                MessageBox.Show("В файле АРПС дублируется слишком много кодов ресурсов - более " + exc.Message,
                    "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            catch (ARPS.Buffer.TooManyDuplicateNamesException exc)
            {
                AppStateManager.RevertLast();
                MessageBox.Show("В файле АРПС дублируется слишком много названий ресурсов - более " + exc.Message,
                    "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            catch (Exception exc)
            {
                log.TraceException(exc);
                WebInformer.ReportError(exc.ToString());
                
                AppStateManager.RevertLast();
                MessageBox.Show("Не удалось прочесть файл сметы. Возможно, он не соответствует формату АРПС. \n\n" + 
                    "Вы можете отправить файл на проверку \nв нашу техническую поддержку по адресу: support@support-desk.example",
                    "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // prevLevel holds the outline level of the latest chapter, so tasks nest one level
            // below it; before any chapter it equals mainLevel.
            int prevLevel = mainLevel;

            Task task = null;
            Task tskChapter = null;
            Task tskPrev = null;
            // workVol and tskCost carry the current task's raw volume and total cost from its Task
            // record to the following Res records and to its deferred finalization.
            double workVol = 1.0;
            
            double tskCost = 0.0;
            ARPS.RecordTypes rectype;

            try
            {
                // Records are handled in enumeration order, and each Res record is attached to the
                // most recent task.
                foreach (ARPS.Record ip in sb)
                {
                    rectype = ARPS.RecordTypes.None;
                    if (ip != null) rectype = ip.Type;

                    // The pending task is finished only when the next Task or Chapter record or a
                    // null record appears, because all of its assignments must exist first. It
                    // becomes fixed-work, each assignment finish is set to the task finish, a zero
                    // cost is replaced by the computed estimate cost, and Duration1 gets a copy of
                    // the duration.
                    if ((rectype == ARPS.RecordTypes.Task || rectype == ARPS.RecordTypes.Chapter) || ip == null)
                    {
                        if (task != null)
                        {
                            task.Type = PjTaskFixedType.pjFixedWork;

                            foreach (Assignment ash in task.Assignments)
                            {
                                ash.Finish = task.Finish;
                            }

                            if ((double)task.Cost == 0)
                            {
                                task.Cost = tskCost;
                            }
                            // костыль для совместимости со сторонней сметой
                            task.Duration1 = task.Duration;
                        }
                    }

                    // A null record is the end marker: it triggers the finalization above and then
                    // stops the loop.
                    if (ip == null) break;

                    switch (rectype)
                    {
                        case ARPS.RecordTypes.Chapter:
                            ARPS.Chapter chapter = (ARPS.Chapter)ip;
                            log.TraceEvent(SmetaEvents.CreatingChapter, chapter.ToLogString());
                            tskChapter = proj.Tasks.Add(chapter.Name, id);

                            id++;
                            // Chapter levels are relative to the insertion point. Example: with
                            // the selected task at level 2 and chapter level 0, the chapter gets
                            // outline level 3 and its tasks get level 4.
                            tskChapter.OutlineLevel = (short)(mainLevel + chapter.Level + 1);
                            prevLevel = tskChapter.OutlineLevel;

                            if (SmetaSettingsManager.Settings.TaskCodeCF != 0)
                            {
                                setTaskField(tskChapter, (PjField)SmetaSettingsManager.Settings.TaskCodeCF, chapter.Number);
                            }

                            // Clearing tskPrev restarts the finish-to-start chain in each chapter,
                            // and clearing task means the chapter itself is not finalized.
                            tskPrev = null;
                            task = null;
                            break;

                        case ARPS.RecordTypes.Task:
                            ARPS.Task arpsTask = (ARPS.Task)ip;

                            log.TraceEvent(SmetaEvents.CreatingTask, arpsTask.ToLogString());

                            Assignment ash = null;

                            // создаём задачу
                            task = proj.Tasks.Add(arpsTask.Name, id);

                            id++;
                            // Each task sits one level below the latest chapter and is linked
                            // finish-to-start after the previous task of the same chapter.
                            task.OutlineLevel = (short)(prevLevel + 1);
                            if (tskPrev != null)
                                task.LinkPredecessors(tskPrev, PjTaskLinkType.pjFinishToStart);

                            tskPrev = task;

                            task.Manual = false;
                            task.EffortDriven = false;
                            task.ConstraintType = PjConstraint.pjASAP;

                            // просуммируем единичные расценки и умножим на объём работ - получим полную стоимость работ
                            tskCost = (arpsTask.BasicSalary + arpsTask.MachMechExplCost + arpsTask.MaterialCost) * arpsTask.WorkVolume;
                            // workVol keeps the raw file volume; the scaled and sign-corrected
                            // copy below is used only for the volume resource and the custom
                            // fields.
                            workVol = arpsTask.WorkVolume;

                            // Установка кода задачи
                            if (SmetaSettingsManager.Settings.TaskCodeCF != 0)
                            {
                                setTaskField(task, (PjField)SmetaSettingsManager.Settings.TaskCodeCF, arpsTask.Code);
                            }

                            if (SmetaSettingsManager.Settings.AssignWorkVolResource || SmetaSettingsManager.Settings.FillWorkVolFields)
                            {
                                double workVolume = arpsTask.WorkVolume;

                                string measure = arpsTask.Measure;

                                // A small positive volume is multiplied by 1000 until it reaches
                                // at least 50, and the measure gets a matching prefix. Example:
                                // 0.02 becomes 20 and then 20000, which is degree 2, so the
                                // measure reads "[x10^-6] " followed by the unit. Volumes that are
                                // not positive are left as they are, which also keeps the loop
                                // from running forever on zero.
                                if (SmetaSettingsManager.Settings.OptimizeMeasure && workVolume > 0)
                                {
                                    int degree = 0;
                                    while (Math.Abs(workVolume) < 50)
                                    {
                                        workVolume *= Math.Pow(10, 3);
                                        degree++;
                                    }
                                    if (degree > 0)
                                    {
                                        measure = "[x10^-" + (degree * 3).ToString() + "] " + measure;
                                    }
                                }

                                // Runs after scaling, so a negative volume is flipped but never
                                // scaled, and a zero volume stays zero and skips the volume
                                // resource below.
                                checkVolume(ref workVolume, arpsTask.Name, log);

                                if (SmetaSettingsManager.Settings.AssignWorkVolResource & workVolume != 0)
                                {
                                    // The volume resource is a material resource built from the
                                    // task's code and name, placed in the configured group with
                                    // the measure, prefix included if one was added.
                                    Resource resource = assnManager.AddResource(arpsTask.Code, arpsTask.Name, PjResourceTypes.pjResourceTypeMaterial, 0.0,
                                        SmetaSettingsManager.Settings.WorkVolResGroup, measure);

                                    if (resource != null)
                                    {
                                        try
                                        {
                                            ash = task.Assignments.Add(task.ID, resource.ID);
                                        }
                                        catch(Exception exc)
                                        {
                                            assnManager.HandleAddAssignmentException(task, resource, exc);
                                        }
                                        // A failed assignment is logged above and gets no volume.
                                        if (ash != null)
                                            assnManager.SetAssignmentVolume(ash, workVolume);



                                    }



                                }
                                // Установка пользовательского поля "Объём работ"
                                if (SmetaSettingsManager.Settings.FillWorkVolFields)
                                {
                                    if (SmetaSettingsManager.Settings.WorkVolumeCF != 0)
                                    {
                                        setTaskField(task,
                                            (PjField)SmetaSettingsManager.Settings.WorkVolumeCF, workVolume.ToString());
                                    }

                                    // Установка пользовательского поля "Ед. изм."
                                    if (SmetaSettingsManager.Settings.WorkMeasureCF != 0)
                                    {
                                        setTaskField(task,
                                            (PjField)SmetaSettingsManager.Settings.WorkMeasureCF, measure);
                                    }
                                }
                            }

                            break;
                        case ARPS.RecordTypes.Res:
                            ARPS.Resource arpsResource = (ARPS.Resource)ip;

                            log.TraceEvent(SmetaEvents.CreatingResource, arpsResource.ToLogString());

                            // Each resource record goes to the most recent task and passes the
                            // absolute value of that task's raw file volume, not the scaled one.
                            assnManager.AddAssignment(task, Math.Abs(workVol), arpsResource);

                            break;
                    }
                }
            }
            finally
            {
                // Restores the application state even when a record throws; the exception then
                // propagates, and the log window below is not shown.
                AppStateManager.RevertLast();
            }

            if (!log.IsEmpty)
            {
                FrmOperationResult fOperationResult = new FrmOperationResult("Результат импорта сметы", log);
                fOperationResult.ShowDialog();
            }

            log.Flush();
        }

        /// <summary>
        /// Only invalid-field and set-field failures are caught and logged as general errors, so
        /// one bad custom field does not stop the import; other exceptions propagate.
        /// </summary>
        private void setTaskField(Task task, PjField field, string value)
        {
            try
            {
                TaskHelper.SetFieldValue(task, field, value);
            }
            catch (InvalidTaskFieldException exc)
            {
                log.TraceEvent(SmetaEvents.ErrorGeneral, exc.Message);
                return;
            }
            catch (SetTaskFieldException exc)
            {
                log.TraceEvent(SmetaEvents.ErrorGeneral, exc.Message);
                return;
            }
        }

        #endregion Приватные методы

    }
}
