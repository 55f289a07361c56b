/*
 * Keeps a list of received email attachments, stored as an XML array of EmailDocument in the
 * settings directory, and drives the import dialog over it. The dialog raises events that this
 * class handles: receiving mail appends .xlsx attachments, opening launches the file through the
 * shell, deleting drops the entry, and importing reads the workbook into an exchange document and
 * applies it to the active project through a schema. Each list change made by these handlers is
 * followed by rewriting the whole XML file. Any exception is shown to the user after screen
 * updating is turned back on.
 */
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExchangeSchema;
using ProjectCommunicator.Settings;
using ProjectCommunicator.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galnevik.SpreadsheetInterop;
using ProjectCommunicator.Licensing;


namespace ProjectCommunicator.EmailExchange
{
    public class ImportManager
    {
        private Application mspApp;
        string documentsPath = SettingsStore.SettingsDirectory + "IncomingEmailDocs.xml";
        /// <summary>
        /// The same instance is handed to the dialog, so additions and removals made here show up
        /// in its list.
        /// </summary>
        BindingList<EmailDocument> documents = new BindingList<EmailDocument>();

        public ImportManager(Application mspApp)
        {
            // Loading runs before mspApp is assigned, which works because loading does not use it.
            LoadDocuments(documentsPath);
            this.mspApp = mspApp;
        }

        public string DocumentsPath
        {
            get { return documentsPath; }
        }

        public void ShowDialog()
        {
            using (var frm = new FrmImportDocument(documents))
            {
                frm.ImportEvent += new FrmImportDocument.ProcessDocumentHandler(import);
                frm.ReceiveDocumentsEvent += new FrmImportDocument.ReceiveDocumentsHandler(receiveDocuments);
                frm.OpenEvent += new FrmImportDocument.ProcessDocumentHandler(open);
                frm.DeleteEvent += new FrmImportDocument.ProcessDocumentHandler(delete);
                frm.ShowDialog();
            }
        }

        public void SaveDocuments()
        {
            var serializer = new XmlSerializer(typeof(EmailDocument[]));
            // FileMode.Create truncates an existing file, so the file holds exactly the current
            // list after each save.
            using (var stream = new FileStream(documentsPath, FileMode.Create))
            {
                serializer.Serialize(stream, documents.ToArray());
            }
        }

        public void LoadDocuments(string path)
        {
            // Clearing first means a reload replaces the list rather than appending to it, and a
            // missing file leaves it empty.
            this.documents.Clear();
            if (File.Exists(path))
            {
                var serializer = new XmlSerializer(typeof(EmailDocument[]));
                using (var stream = new FileStream(path, FileMode.Open))
                {
                    var documents = (EmailDocument[])serializer.Deserialize(stream);
                    foreach (var document in documents)
                        this.documents.Add(document);
                }
            }
        }

        private void import(EmailDocument doc)
        {
            try
            {
                // The import runs only when Policy.ShowTrialDelay returns true; otherwise the
                // handler returns without any message.
                if (Policy.ShowTrialDelay())
                {
                    var wb = OXMLReader.LoadWorkbook(doc.FilePath);
                    ExchangeDocument.ExchangeDocument exDoc = SpreadsheetReader.SpreadsheetToDocument(wb);
                    ExchangeSchema.ExchangeSchema schema = null;
                    // The document's schema name is matched with a case-sensitive Equals against
                    // the registered schemas. If the name is empty or has no match, the user picks
                    // one. Cancelling that dialog leaves schema null, and the import is skipped
                    // without notice.
                    if (!String.IsNullOrEmpty(exDoc.SchemaName))
                        schema = ExchangeSchemasManager.Schemas.FirstOrDefault(s => s.Name.Equals(exDoc.SchemaName));
                    if (schema == null)
                    {
                        using (FrmSelectSchema frm = new FrmSelectSchema(ExchangeSchemasManager.Schemas))
                        {
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                schema = frm.SelectedSchema;
                            }
                        }
                    }
                    try
                    {
                        if (schema != null)
                        {
                            ExchangeDocumentImporter importer = new ExchangeDocumentImporter(mspApp, mspApp.ActiveProject, schema);
                            importer.Import(exDoc);
                            // The entry is flagged and saved only after Import returns without
                            // throwing, so a failed import stays unflagged.
                            doc.Imported = true;
                            SaveDocuments();
                            MessageBox.Show("Импорт завершен", "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (RestrictionException ex)
                    {
                        // Restriction failures go to the policy handler instead of the generic
                        // error display in the outer catch.
                        Policy.HandleRestrictionException(ex);
                    }
                }
            }
            catch (Exception e)
            {
                handleCommonException(e);
            }
        }

        private void handleCommonException(Exception e)
        {
            // Screen updating is switched back on before the error is shown, so the project window
            // is not left frozen if the failure happened while updating was off.
            mspApp.ScreenUpdating = true;
            PBApp.ShowException(e);
        }

        private void open(EmailDocument doc)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo() { FileName = doc.FilePath, UseShellExecute = true };
                Process.Start(info);
            }
            catch (Exception ex)
            {
                handleCommonException(ex);
            }
        }

        private void delete(EmailDocument doc)
        {
            try
            {
                // Answering No keeps the file on disk, but the entry is still removed from the
                // list and the save below still runs.
                if (MessageBox.Show("Удалить файл?", "Подтвердите удаление", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    File.Delete(doc.FilePath);
                documents.Remove(doc);
                SaveDocuments();
            }
            catch (Exception e)
            {
                handleCommonException(e);
            }
        }

        private void receiveDocuments()
        {
            try
            {
                var rec = new EmailReceiver();
                var newDocs = rec.Receive();
                if (newDocs.Length > 0)
                    addToStorage(newDocs);
            }
            catch (Exception e)
            {
                handleCommonException(e);
            }
        }

        private void addToStorage(EmailDocument[] newDocs)
        {
            foreach (EmailDocument doc in newDocs)
            {
                // Only attachments whose original name ends in .xlsx, in any letter case, are
                // kept. For example, "Plan.XLSX" is added and "plan.xls" is dropped.
                if(Path.GetExtension(doc.OriginalFileName).Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
                    documents.Add(doc);
            }
            // The list is saved even when none of the received documents passed the extension
            // filter.
            SaveDocuments();
        }
    }
}
