/*
 * These are the ribbon handlers for the resource-column feature. CreateColumn and EditColumns
 * first build a project-bound ResourceManager and stop if it is null. They then open the column
 * editor or column list, and a new column is stored in SettingsManager and saved.
 * AddColumnsToCurrentTable requires the active view to show a task table. It names unnamed custom
 * fields, adds the chosen fields that are not already in that table, and reapplies the view.
 * UpdateColumnsClick runs Processor.UpdateColumns and shows its log only when there is something
 * to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using View = Microsoft.Office.Interop.MSProject.View;

using ProjectCommunicator.ResColumns;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.ResColumns
{
    public class Ribbon
    {
        public static void CreateColumn()
        {
            Project prj = (PBApp.MSPApp.ActiveProject);

            ResourceManager rm = ResourceManager.Create(prj, TxtResColumns.ResManager_CreationFailed);

            if (rm != null)
            {
                Resource resource = null;

                // The active cell may be a resource row or an assignment row. Each lookup that
                // throws leaves resource null, and the next source is tried.
                try { resource = (PBApp.MSPApp.ActiveCell.Resource); } catch {}

                if (resource == null)
                {
                    try { resource = (PBApp.MSPApp.ActiveCell.Assignment.Resource); } catch {}
                }

                ColumnProperties col = new ColumnProperties();
                // When a resource was found, the new column is prefilled to identify it by
                // resource code. Otherwise the dialog opens blank.
                if (resource != null)
                {
                    col.ResourceId = resource.Code;
                    col.IdentificationMode = ColumnIdentificationModes.ByCode;
                }

                var frm = new FrmEditColumn(col, SettingsManager.Settings.Columns, rm);
                // The column reaches the settings only on OK, and the settings are saved to disk
                // right after the change.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SettingsManager.Settings.AddColumn(col);
                    SettingsManager.Save();
                }
            }
        }

        public static void EditColumns()
        {
            Project prj = (PBApp.MSPApp.ActiveProject);

            ResourceManager rm = ResourceManager.Create(prj, TxtResColumns.ResManager_CreationFailed);

            if (rm != null)
            {
                var frm = new FrmColumnsList(rm);
                frm.ShowDialog();
            }
        }

        public static void AddColumnsToCurrentTable()
        {
            var app = PBApp.MSPApp;
            Project proj = app.ActiveProject;

            if (proj == null)
            {
                MessageBox.Show(TxtResColumns.AddToTable_NoProject, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            bool isTaskTable = false;
            
            // Проверка на активность в данный момент таблицы задач.
            foreach (View v in proj.Views)
            {
                // A task view alone is not enough: the current table must also be one of the
                // project's task tables.
                if (v.Name == proj.CurrentView && v.Type == PjItemType.pjTaskItem)
                {
                    foreach (var table in proj.TaskTables)
                    {
                        if (((Table)table).Name == proj.CurrentTable)
                        {
                            isTaskTable = true;
                        }
                    }
                }
            }

            if (!isTaskTable)
            {
                MessageBox.Show(TxtResColumns.AddToTable_NoTaskTable, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            var frm = new FrmSelectColumns();
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Application state is switched for the bulk edit and is restored by RevertLast at the
            // end of the method.
            AppStateManager.Disable(false, true, false);

            // Пользовательские столбцы добавляем этим способом - их нужно переименовать.
            foreach (var column in frm.Columns)
            {
                var cf = (PjCustomField)column.FieldId;
                
                try
                {
                    // Only fields without a name get renamed, so names the user already gave are
                    // kept.
                    if (app.CustomFieldGetName(cf) == null)
                    {
                        app.CustomFieldRename(cf, column.Title);
                    }
                }
                catch { }
            }

            // Добавление в текущую таблицу
            bool columnsAdded = false;
            foreach (View v in proj.Views)
            {
                if (v.Name == proj.CurrentView && v.Type == PjItemType.pjTaskItem)
                {
                    foreach (var t in proj.TaskTables)
                    {
                        var table = t as Table;
                        if (table.Name == proj.CurrentTable)
                        {
                            // KeyValuePair<PjField, ColumnProperties>
                            var colsToAdd = frm.Columns.ToDictionary((c) => c.PjFieldId, (c) => c);

                            foreach (TableField tf in table.TableFields)
                            {
                                if (colsToAdd.ContainsKey(tf.Field))
                                {
                                    colsToAdd.Remove(tf.Field);
                                }
                            }

                            foreach (var column in colsToAdd)
                            {
                                try 
                                { 
                                    // A field that fails to add is skipped and the remaining
                                    // fields are still tried.
                                    table.TableFields.Add(column.Key, PjAlignment.pjRight, 
                                        10, "", PjAlignment.pjCenter, -1, true);
                                    columnsAdded = true;
                                }
                                catch {}
                            }

                        }
                    }
                }
            }
            // The view is reapplied only when something changed, so the new fields become visible.
            if (columnsAdded) { app.ViewApply(proj.CurrentView); }

            AppStateManager.RevertLast();
        }

        public static void UpdateColumnsClick()
        {
            var log = new OperationLog();
            Processor.UpdateColumns(log);
            if (!log.IsEmpty)
            {
                var frm = new FrmOperationResult(TxtResColumns.UpdateResult, log);
                frm.ShowDialog();
            }
        }
    }
}
