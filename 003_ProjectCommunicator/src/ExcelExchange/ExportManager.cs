/*
 * Exports the active Microsoft Project plan to one or more xlsx workbooks. The user picks a
 * schema, then confirms if the tracker already holds a matching package, then chooses a file name.
 * Any refusal throws AbortOperationException, while cancelling the save dialog just returns.
 * ExchangeDocumentCreator then builds the documents, and each one is converted and saved. Every
 * saved file is recorded in ExportedDocumentTracker under one shared package Guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Galnevik.SpreadsheetInterop;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Schema;
using MSP = Microsoft.Office.Interop.MSProject;
using MSPProperty = Microsoft.Office.Interop.MSProject.Property;

namespace ProjectCommunicator.ExcelExchange {
    public static class ExportManager {
        public static void CommonExport() {
            Microsoft.Office.Interop.MSProject.Project project = PBApp.MSPApp.ActiveProject;

            if (project == null) {
                MessageBox.Show(TxtExcel.ExportProjectNotActive, TxtExcel.ExportProjectNotActive_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                throw new AbortOperationException();
            }

            ExchangeSchema schema;
            using (var schemaSelect = new FrmSelectSchema(ExchangeSchemasManager.Schemas)) {
                if (schemaSelect.ShowDialog() != DialogResult.OK) {
                    throw new AbortOperationException();
                }

                schema = schemaSelect.SelectedSchema;
            }
            // The check is keyed on the project's server Guid together with the chosen schema's
            // Guid.
            if (ExportedDocumentTracker.Instance.SimilarPackageExists(new Guid(project.GetServerProjectGuid()), schema.Guid)) {
                var dialogResult = MessageBox.Show(string.Format(TxtExcel.EM_SimilarPackages), "PlanBridge", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult != DialogResult.Yes) {
                    throw new AbortOperationException();
                }
            }
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = TxtExcel.EM_SaveFileAs;
            // The default name drops every ".mpp" in the project name, e.g. Plan.mpp becomes
            // Plan.xlsx.
            saveFileDialog.FileName = project.Name.Replace(".mpp", string.Empty) + ".xlsx";
            saveFileDialog.Filter = "OpenXML files|*.xlsx";
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = "xlsx";
            saveFileDialog.ValidateNames = true;
            saveFileDialog.CheckFileExists = false;

            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                string basePath = saveFileDialog.FileName;
                // One package Guid and one timestamp are shared by all files of this export; the
                // timestamp fills both date arguments of NewDocument.
                var packageGuid = System.Guid.NewGuid();
                DateTime dateCreated = DateTime.Now;
                var tracker = ExportedDocumentTracker.Instance;
                List<ExportedDocument> documents = new List<ExportedDocument>();
                try {
                    var docCreator = new ExchangeDocumentCreator(PBApp.MSPApp, project, schema);
                    List<ExchangeDocument> docs = docCreator.Create();

                    foreach (ExchangeDocument doc in docs) {
                        var sp = SpreadsheetWriter.DocumentToSpreadsheet(doc);

                        string curPath = basePath;
                        if (doc.Recipient != null) {
                            string delimeter = "_";
                            // A document with a recipient gets the recipient's filename part
                            // appended, e.g. C:\out\Plan.xlsx with part R1 gives
                            // C:\out\Plan_R1.xlsx. A document without a recipient uses the chosen
                            // path as it is.
                            curPath = Path.GetDirectoryName(basePath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(basePath) + delimeter + doc.Recipient.GetFilenamePart() + Path.GetExtension(curPath);
                        }
                        try {
                            OXMLWriter.SaveWorkbook(sp, curPath, false);
                            var currentDocument = tracker.NewDocument(doc.Properties.DocumentGuid, project.Path, doc.ProjectName, new Guid(project.GetServerProjectGuid()), schema.Name, schema.Guid, packageGuid, doc.Recipient != null ? doc.Recipient.ToString() : string.Empty, Path.GetDirectoryName(curPath), Path.GetFileName(curPath), dateCreated, dateCreated, new FileExchangeType(), basePath);
                            documents.Add(currentDocument);
                        }
                        catch (IOException) {
                            PBApp.ShowWarning(string.Format(TxtExcel.UnableToSaveFile, curPath), null);
                        }
                    }

                    // Records are added only after every document is processed, so either
                    // exception below leaves the tracker unchanged even if some files were already
                    // saved.
                    tracker.AddDocuments(documents);

                    MessageBox.Show(TxtExcel.ExportCompleted, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (ProjectCommunicator.Licensing.RestrictionException rx) {
                    ProjectCommunicator.Licensing.Policy.HandleRestrictionException(rx);
                }
                catch (ExchangeDocumentCreator.FilteringException) {
                    // This catch covers only the filtering failure from document creation; other
                    // exceptions propagate to the caller.
                    PBApp.ShowWarning("Exchange document generation failed. Unable to apply filter specified in the scheme settings. Please disable the split view of Gantt chart.", null);
                }
            }
        }
    }
}
