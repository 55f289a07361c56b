/*
 * Carries out the user's actions on tracked exported spreadsheets: collecting returned documents,
 * importing them into the active Microsoft Project plan, exporting a package again, opening files
 * and deleting entries. All of them share the ExportedDocumentTracker singleton, change its
 * entries and persist them with Write. Each public action catches every exception and hands it to
 * PBApp.HandleCommonException, so failures never reach the caller. Import passes each workbook to
 * importDocument, and RepeatExport passes file-based packages to exportWithSchema. A document's
 * LastImported, set during import, later decides which copies a repeated export may replace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galnevik.SpreadsheetInterop;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Mail;
using ProjectCommunicator.ExcelExchange.Schema;
using ProjectCommunicator.Licensing;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.ExcelExchange.Workflow
{
    internal static class DocWorkflowActions
    {
        /// <summary>
        /// Makes two passes and reports both counts in one summary: returned email attachments are
        /// matched to tracked documents, then files of file-exchange documents are checked for
        /// newer edits.
        /// </summary>
        public static void ReceiveCheckDocuments()
        {
            ExportedDocumentTracker tracker = ExportedDocumentTracker.Instance;
            try
            {
                int newReturns = 0;
                // With receiving turned off, the email pass is skipped but the file check below
                // still runs.
                if (MainSettingsManager.Settings.EmailClient.ReceivingEnabled)
                {
                    EmailReceiver receiver = new EmailReceiver();
                    EmailDocument[] mailedDocuments = receiver.ReceiveDocuments();
                    if (mailedDocuments.Length > 0)
                    {
                        // Link with exported documents
                        foreach (EmailDocument mailedDocument in mailedDocuments)
                        {
                            DocumentProperties mailedProps = null;
                            try
                            {
                                // LoadWithoutData is enough here because only the document
                                // properties are needed; an IOException leaves mailedProps null,
                                // so the attachment is skipped and not counted.
                                ExchangeDocument mailedDoc = SpreadsheetReader.SpreadsheetToDocument(OXMLReader.LoadWithoutData(mailedDocument.FilePath));
                                mailedProps = mailedDoc.Properties;
                            }
                            catch (IOException)
                            {
                            }
                            if (mailedProps != null)
                            {
                                // Attachments are matched to tracked documents by DocumentGuid;
                                // one with no matching entry is ignored.
                                ExportedDocument actualDoc = tracker.Documents.FirstOrDefault(d => d.DocumentGuid == mailedProps.DocumentGuid);
                                if (actualDoc != null)
                                {
                                    try
                                    {
                                        // put into per-package subdirectory
                                        string packageDirName = actualDoc.PackageCreated.ToString("yyyyMMdd") + actualDoc.PackageGuid.ToString();
                                        // This is plain concatenation, so any separator between
                                        // the two parts must come from EmailDocumentsDirectory
                                        // itself.
                                        string newDir = SettingsStore.EmailDocumentsDirectory + packageDirName;
                                        string destFileName = Path.GetFileName(mailedDocument.OriginalFileName ?? String.Empty);
                                        // Path.GetFileName strips any directory parts from the
                                        // sender's file name, and a name that is empty or made
                                        // only of dots falls back to the received file's own name.
                                        if (String.IsNullOrEmpty(destFileName) || destFileName.Trim('.').Length == 0)
                                        {
                                            destFileName = Path.GetFileName(mailedDocument.FilePath);
                                        }
                                        string destFilePath = newDir + "\\" + destFileName;
                                        if (!Directory.Exists(newDir))
                                        {
                                            Directory.CreateDirectory(newDir);
                                        }
                                        int copyNumber = 0;
                                        string firstFilePath = destFilePath;
                                        // Free names are always built from firstFilePath, so
                                        // numbers never stack: if "plan.xlsx" exists the file
                                        // tries "plan (1).xlsx", then "plan (2).xlsx", and so on.
                                        while (File.Exists(destFilePath))
                                        {
                                            copyNumber++;
                                            string newFileName = String.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(firstFilePath), copyNumber.ToString(), Path.GetExtension(firstFilePath));
                                            destFilePath = Path.GetDirectoryName(firstFilePath) + Path.DirectorySeparatorChar + newFileName;
                                        }
                                        File.Move(mailedDocument.FilePath, destFilePath);
                                        // FilePath changes only after a successful move; if the
                                        // move throws IOException, the tracker records the path
                                        // where the receiver left the file.
                                        mailedDocument.FilePath = destFilePath;
                                    }
                                    catch (IOException)
                                    {
                                    }
                                    actualDoc.FilePath = mailedDocument.FilePath;
                                    // Returned holds the time of receipt, while LastChanged takes
                                    // the document's own Modified stamp when there is one.
                                    actualDoc.Returned = DateTime.Now;
                                    if (mailedProps.Modified != null)
                                    {
                                        actualDoc.LastChanged = (DateTime)mailedProps.Modified;
                                    }
                                    newReturns++;
                                }
                            }
                        }
                    }
                }

                // Update file and shared documents statuses
                int modifiedFiles = 0;
                // Only file-exchange entries that have a path are checked; each file is read again
                // from disk.
                foreach (ExportedDocument fileDoc in tracker.Documents.Where(d => d.ExchangeType is FileExchangeType && d.FilePath != null))
                {
                    DocumentProperties props = null;
                    try
                    {
                        ExchangeDocument doc = SpreadsheetReader.SpreadsheetToDocument(OXMLReader.LoadWithoutData(fileDoc.FilePath));
                        props = doc.Properties;
                    }
                    catch (IOException)
                    {
                    }
                    // The Guid check makes sure the file at that path still holds the same
                    // document before its stamps are trusted.
                    if ((props != null) && (props.DocumentGuid == fileDoc.DocumentGuid))
                    {
                        if (props.Modified != null)
                        {
                            // A document counts as modified only when its saved time is later than
                            // the last time recorded; unlike the email pass, Returned is set to
                            // that saved time rather than to now.
                            if (props.Modified > fileDoc.LastChanged)
                            {
                                fileDoc.Returned = (DateTime)props.Modified;
                                fileDoc.LastChanged = (DateTime)props.Modified;
                                modifiedFiles++;
                            }
                        }
                    }
                }

                // The tracker is written once after both passes; an exception earlier skips the
                // write, so no change from this run is saved.
                tracker.Write();

                MessageBox.Show(String.Format(Workflow.TxtWorkflow.RecieveSummary, newReturns, modifiedFiles), "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                PBApp.HandleCommonException(ex);
            }
        }

        public static void Import(IEnumerable<ExportedDocument> documents)
        {
            try
            {
                // When the licensing check returns false, nothing is imported and no message
                // appears.
                if (ProjectCommunicator.Licensing.Policy.TrialDelayAndContinue())
                {
                    Project proj = PBApp.MSPApp.ActiveProject;
                    if (proj == null)
                    {
                        MessageBox.Show(TxtExcel.ImportProjectNotActive, TxtExcel.ImportProjectNotActive_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // This abort goes to the outer catch, so the whole batch stops when no
                        // project is open.
                        throw new AbortOperationException();
                    }
                    

                    int numImported = 0;
                    foreach (ExportedDocument doc in documents)
                    {
                        // A Returned value of DateTime.MinValue means the email copy never came
                        // back, so there is nothing to import yet and the document is skipped with
                        // a warning.
                        if ((doc.ExchangeType is EmailExchangeType) && (doc.Returned == DateTime.MinValue))
                        {
                            PBApp.ShowWarning(String.Format(Workflow.TxtWorkflow.DocumentNotRecieved, doc.FileName), null);
                            continue;
                        }

                        if (proj != null)
                        {
                            // A document exported from a different server project is imported only
                            // if the user confirms; any answer but Yes skips just that document.
                            if (new Guid(proj.GetServerProjectGuid()) != doc.ProjectGuid)
                            {
                                DialogResult dr = MessageBox.Show(String.Format(Workflow.TxtWorkflow.ImportToOtherProject, doc.FileName), "PlanBridge", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dr != DialogResult.Yes)
                                    continue;
                            }
                        }

                        Workbook wb = null;
                        try
                        {
                            // LoadWorkbook reads the full data needed for import; a read failure
                            // warns and moves on to the next document.
                            wb = OXMLReader.LoadWorkbook(doc.FilePath);
                        }
                        catch (IOException)
                        {
                            PBApp.ShowWarning(String.Format(TxtExcel.UnableToReadFile, doc.FilePath), null);
                        }
                        if (wb != null)
                        {
                            // numImported is passed by ref so importDocument can count only the
                            // imports that actually finish.
                            importDocument(ref numImported, proj, doc, wb);
                        }
                    }

                    if (numImported > 0)
                    {
                        MessageBox.Show(TxtExcel.ImportCompleted, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                PBApp.HandleCommonException(ex);
            }
        }

        public static void RepeatExport(ExportedDocument document)
        {
            try
            {
                // A null document goes straight to the common exception handler.
                if (document == null)
                    throw new NullReferenceException();

                Project proj = PBApp.MSPApp.ActiveProject;
                if (proj == null)
                {
                    MessageBox.Show(TxtExcel.ExportProjectNotActive, TxtExcel.ExportProjectNotActive_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The package Guid is copied into a local variable so the lambda below can use it.
                Guid packageGuid = document.PackageGuid;

                // When sending is off for an email document, the user is only offered the settings
                // form, and nothing is exported in this call even if sending is turned on there.
                if ((document.ExchangeType is EmailExchangeType) && !MainSettingsManager.Settings.EmailClient.SendingEnabled)
                {
                    if (MessageBox.Show(Mail.TxtMail.SendingDisabled, "PlanBridge", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        using (FrmMainSettings frmSettings = new FrmMainSettings())
                        {
                            frmSettings.ShowDialog();
                        }
                    }
                }
                else
                {
                    List<ExportedDocument> sentDocs = new List<ExportedDocument>();
                    // The list holds every tracked document of the same package, including the one
                    // passed in; it is a separate copy, so the tracker can be changed while it is
                    // looped over.
                    sentDocs
                        .AddRange(ExportedDocumentTracker.Instance.Documents.Where(d => d.PackageGuid == packageGuid));
                    if (sentDocs.Count() > 0)
                    {
                        ExportedDocument firstDoc = sentDocs.First();
                        // The active project must match the project the package came from, judged
                        // by the first document's ProjectGuid.
                        if (firstDoc.ProjectGuid == new Guid(proj.GetServerProjectGuid()))
                        {
                            // The schema is found by the Guid stored on the passed document; if it
                            // has been deleted, the user gets a warning and nothing is exported.
                            ExchangeSchema schema = ExchangeSchemasManager.Schemas.FirstOrDefault(s => s.Guid == document.SchemaGuid);
                            if (schema == null)
                            {
                                PBApp.ShowWarning(String.Format(TxtWorkflow.SchemaNotExists, firstDoc.ProjectName), null);
                            }
                            else
                            {
                                IEnumerable<ExportedDocument> results = null;
                                try
                                {
                                    if (document.ExchangeType is EmailExchangeType)
                                    {
                                        EmailExchangeType exType = document.ExchangeType as EmailExchangeType;
                                        // With no search settings, results stays null and nothing
                                        // new is exported, so no old document below is removed.
                                        if (exType.EmailSearchSettings != null)
                                        {
                                            results = ProjectCommunicator.ExportManager.ExportWithSchema(proj, schema, exType, sentDocs);
                                        }
                                    }
                                    else
                                    {
                                        // File-based packages are written by exportWithSchema
                                        // below, next to the document's BaseFilePath.
                                        results = exportWithSchema(proj, schema, document.BaseFilePath, sentDocs);
                                    }
                                    if (results != null)
                                        ExportedDocumentTracker.Instance.AddDocuments(results);
                                    // remove previously sent documents that were never imported
                                    foreach (ExportedDocument sentDoc in sentDocs)
                                    {
                                        // Documents that were already imported are kept as
                                        // history. Sent copies that were never imported are
                                        // dropped in favour of the new export that replaced them.
                                        if (sentDoc.LastImported == DateTime.MinValue && results != null && results.Any(r => r.DocumentGuid == sentDoc.DocumentGuid))
                                        {
                                            // The match works because exportWithSchema gives each
                                            // new entry the DocumentGuid of the entry it replaces.
                                            ExportedDocumentTracker.Instance.Documents.Remove(sentDoc);
                                        }
                                    }
                                    // A single write saves the added entries and the removed ones
                                    // together.
                                    ExportedDocumentTracker.Instance.Write();
                                    MessageBox.Show(TxtExcel.ExportCompleted, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                catch (ExchangeDocumentCreator.FilteringException)
                                {
                                    // When document creation fails with FilteringException, the
                                    // tracker is not written, so entries added just before stay
                                    // unsaved.
                                    PBApp.ShowWarning("Exchange document generation failed. Unable to apply filter specified in the scheme settings. Please disable the split view of Gantt chart.", null);
                                }
                            }
                        }
                        else
                        {
                            PBApp.ShowWarning(String.Format(TxtWorkflow.ProjectForReexport, firstDoc.ProjectName), null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PBApp.HandleCommonException(ex);
            }
        }

        public static void Open(ExportedDocument doc)
        {
            try
            {
                // An entry without a file path does nothing.
                if (doc.FilePath != null)
                {
                    // UseShellExecute opens the file in whatever application the system has
                    // registered for its type.
                    Process.Start(new ProcessStartInfo { FileName = doc.FilePath, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                PBApp.HandleCommonException(ex);
            }
        }

        public static void Delete(IEnumerable<ExportedDocument> docs)
        {
            try
            {
                DialogResult dr = MessageBox.Show(Workflow.TxtWorkflow.ConfirmDelete, Workflow.TxtWorkflow.ConfirmDelete_Hdr, MessageBoxButtons.YesNoCancel);
                // Yes also deletes the files. No removes only the tracker entries. Cancel does
                // nothing.
                if (dr != DialogResult.Cancel)
                {
                    foreach (ExportedDocument doc in docs)
                    {
                        if ((dr == DialogResult.Yes) && (doc.FilePath != null))
                        {
                            try
                            {
                                // A file that cannot be deleted is left on disk, but its tracker
                                // entry is still removed.
                                File.Delete(doc.FilePath);
                            }
                            catch (IOException)
                            {
                            }
                        }
                        ExportedDocumentTracker tracker = ExportedDocumentTracker.Instance;
                        tracker.Documents.Remove(doc);
                        // The tracker is written after each entry, so entries removed before a
                        // later exception stay removed.
                        tracker.Write();
                    }
                }
            }
            catch (Exception ex)
            {
                PBApp.HandleCommonException(ex);
            }
        }

        private static void importDocument(ref int numImported, Project proj, ExportedDocument doc, Workbook wb)
        {
            // The schema is looked up by the name stored in the workbook, using an exact,
            // case-sensitive comparison.
            ExchangeDocument excDoc = SpreadsheetReader.SpreadsheetToDocument(wb);
            ExchangeSchema schema = null;
            if (!String.IsNullOrEmpty(excDoc.SchemaName))
            {
                schema = ExchangeSchemasManager.Schemas.FirstOrDefault(s => s.Name.Equals(excDoc.SchemaName));
            }
            if (schema == null)
            {
                // If the user cancels the selection, schema stays null and the document is not
                // imported, but the change question below is still asked.
                using (FrmSelectSchema frm = new FrmSelectSchema(ExchangeSchemasManager.Schemas))
                {
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        schema = frm.SelectedSchema;
                    }
                }
            }
            try
            {
                // Without a Modified stamp the document has no recorded edits, so the user must
                // confirm the import; No throws AbortOperationException, which is caught below and
                // skips only this document.
                if (excDoc.Properties.Modified == null)
                {
                    DialogResult dr = MessageBox.Show(String.Format(TxtExcel.DocumentNotChanged, doc.FileName), "PlanBridge", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes)
                    {
                        throw new AbortOperationException();
                    }
                }

                if (schema != null)
                {
                    ExchangeDocumentImporter importer = new ExchangeDocumentImporter(PBApp.MSPApp, proj, schema);
                    importer.Import(excDoc);

                    // LastImported is stamped only after the importer returns, and RepeatExport
                    // relies on it to keep imported copies as history.
                    doc.LastImported = DateTime.Now;
                    ExportedDocumentTracker.Instance.Write();
                    numImported++;
                }
            }
            catch (Licensing.RestrictionException rex)
            {
                // On a licensing restriction the policy handler runs and the document is not
                // counted.
                Policy.HandleRestrictionException(rex);
            }
            catch (AbortOperationException)
            {
            }
        }

        private static List<ExportedDocument> exportWithSchema(Project proj, ExchangeSchema schema, string baseFileName, IEnumerable<ExportedDocument> sentTracks)
        {
            List<ExportedDocument> newDocuments = new List<ExportedDocument>();
            // Every document written in this run gets the same package time.
            DateTime packageTime = DateTime.Now;
            try
            {
                ExchangeDocumentCreator docCreator = new ExchangeDocumentCreator(PBApp.MSPApp, proj, schema);
                List<ExchangeDocument> excelDocs = docCreator.Create();
                foreach (ExchangeDocument excelDoc in excelDocs)
                {
                    // PrepareToResend returns null for a document that has not changed since it
                    // was sent, so no file is written and no entry is made for it.
                    ExportedDocument correspondingDoc = ExportedDocumentTracker.PrepareToResend(excelDoc, sentTracks);
                    if (correspondingDoc == null)
                    {
                        // this document was not changed - skip it
                        continue;
                    }
                    Workbook wb = SpreadsheetWriter.DocumentToSpreadsheet(excelDoc);
                    string xlsFilePath = baseFileName;
                    if (excelDoc.Recipient != null)
                    {
                        string prefix = "_";
                        // For a base path "D:\out\plan.xlsx" and recipient "R1", the file becomes
                        // "D:\out\plan_R1.xlsx"; a document with no recipient uses the base path
                        // unchanged.
                        xlsFilePath = String.Format("{0}{1}{2}{3}{4}{5}", Path.GetDirectoryName(baseFileName), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(baseFileName), prefix, excelDoc.Recipient.ToString(), Path.GetExtension(xlsFilePath));
                    }
                    try
                    {
                        // A failed save only warns, and the tracker entry below is still created.
                        OXMLWriter.SaveWorkbook(wb, xlsFilePath, false);
                    }
                    catch (IOException)
                    {
                        PBApp.ShowWarning(String.Format(TxtExcel.UnableToSaveFile, xlsFilePath), null);
                    }

                    // The new entry reuses the old DocumentGuid, PackageGuid and PackageCreated so
                    // it stays in the same package; it is always recorded as a file exchange.
                    ExportedDocument doc = ExportedDocumentTracker.Instance.NewDocument(
                        correspondingDoc.DocumentGuid,
                        proj.Path,
                        excelDoc.ProjectName,
                        new Guid(proj.GetServerProjectGuid()),
                        schema.Name,
                        schema.Guid,
                        correspondingDoc.PackageGuid,
                        excelDoc.Recipient != null ? excelDoc.Recipient.ToString() : String.Empty,
                        Path.GetDirectoryName(xlsFilePath),
                        Path.GetFileName(xlsFilePath),
                        correspondingDoc.PackageCreated,
                        packageTime,
                        new FileExchangeType(),
                        baseFileName);
                    newDocuments.Add(doc);
                }
            }
            catch (RestrictionException rex)
            {
                // A restriction stops the loop, but the documents already created are still
                // returned to the caller.
                Policy.HandleRestrictionException(rex);
            }
            return newDocuments;
        }
    }
}
