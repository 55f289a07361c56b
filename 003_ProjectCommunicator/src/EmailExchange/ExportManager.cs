/*
 * Runs an email export of the active Microsoft Project plan. The user first picks a schema and
 * then recipients. If either dialog is cancelled, nothing happens. ExchangeDocumentCreator then
 * turns the project into exchange documents. These are sorted into mailing groups, either all of
 * them to a fixed list of addresses or each document to its own recipient. For each group, the
 * documents are saved as spreadsheets in the temp folder, mailed, and deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExchangeDocument;
using ProjectCommunicator.ExchangeSchema;
using ProjectCommunicator.Licensing;
using ProjectCommunicator.Resources;
using ProjectCommunicator.Settings;
using Application = Microsoft.Office.Interop.MSProject.Application;
using Galnevik.SpreadsheetInterop;

namespace ProjectCommunicator.EmailExchange
{
    public class ExportManager
    {
		/// <summary>
		/// Set once by the constructor; the project exported is whatever is active in this
		/// application when Export runs.
		/// </summary>
		Application mspApp;

		public ExportManager(Application mspApp)
	    {
		    this.mspApp = mspApp;
	    }
	    public void Export()
        {
            FrmSelectSchema frm = new FrmSelectSchema(ExchangeSchemasManager.Schemas);
            // If the schema dialog is cancelled, the method returns before the recipients dialog
            // is shown.
            bool schemaIsOk = frm.ShowDialog() == System.Windows.Forms.DialogResult.OK;

            FrmSelectRecepients.EmailSearchInfo searchInfo = null;
            FrmSelectRecepients recepientsForm = null;
            if (schemaIsOk)
            {
                recepientsForm = new FrmSelectRecepients();
                if (recepientsForm.ShowDialog() == DialogResult.OK)
                    searchInfo = recepientsForm.Value;
                else
                    return;
            }
            else
                return;

            ExchangeSchema.ExchangeSchema selectedSchema = frm.SelectedSchema;
			// The project is read after both dialogs close, so it is the one active at that
			// moment.
			Project project = mspApp.ActiveProject;

            // The base name of every file, for example project "Plan" gives "Plan.xlsx".
            string spreadsheetFileName = project.Name + ".xlsx";
		    try
		    {
                ExchangeDocumentCreator creator = new ExchangeDocumentCreator(mspApp, project, selectedSchema);
                List<ExchangeDocument.ExchangeDocument> docs = creator.Create();

                List<MailingGroup> mailingGroups = new List<MailingGroup>();

                // Any search type other than the two handled leaves mailingGroups empty, so
                // nothing is sent but the completion message still appears.
                switch (searchInfo.EmaiSearchType)
                {
                    case FrmSelectRecepients.EmailSearchTypes.Fixed:
                        {
                            try
                            {
                                // Fixed mode makes one group holding every document and every
                                // entered address, so each address receives the same set of files.
                                // An empty address list is thrown and caught at once: a warning is
                                // shown and no group is added.
                                string[] emails = searchInfo.Emails;
                                if (emails.Length == 0)
                                    throw new EmptyRecipientEmailException();
                                MailingGroup gr = new MailingGroup();
                                gr.EmailAddresses.AddRange(searchInfo.Emails);
                                gr.ExchangeDocs.AddRange(docs);
                                mailingGroups.Add(gr);
                            }
                            catch (EmptyRecipientEmailException ex)
                            {
                                showWarning(ex);
                            }
                            break;
                        }
                        case FrmSelectRecepients.EmailSearchTypes.FromScenario:
                        {
                            // Documents with no recipient are dropped, and each distinct Recipient
                            // becomes one group with its single address. A group whose address is
                            // empty gets a warning and is skipped while the other groups still go
                            // out.
                            var groupsByRecipient = docs.Where(f => f.Recipient != null).GroupBy(f => f.Recipient);

                            foreach (var group in groupsByRecipient)
                            {
                                try
                                {
                                    string recepientEmailAddress = group.Key.EmailAddress;
                                    if (recepientEmailAddress == string.Empty)
                                        throw new EmptyRecipientEmailException();
                                    MailingGroup mg = new MailingGroup();
                                    mg.EmailAddresses.Add(group.Key.EmailAddress);
                                    mg.ExchangeDocs.AddRange(group);
                                    mailingGroups.Add(mg);
                                }
                                catch (EmptyRecipientEmailException ex)
                                {
                                    showWarning(ex);
                                }

                            }
                            break;
                        }
                    default:
                            break;
                }

                // Each group is written, sent and cleaned up before the next one starts; an error
                // while writing a workbook leaves Export after this group's files are deleted.
                foreach (var mgroup in mailingGroups)
                {
                    var filesPaths = new List<string>();
                    try
                    {
                        foreach (var doc in mgroup.ExchangeDocs)
                        {
                            // All files are written flat into the temp folder; a name already taken
                            // in this group gets the document's number, so no file overwrites another.
                            string docPath = Path.GetTempPath() + Path.DirectorySeparatorChar;
                            string filePostfix;
                            // A null recipient can reach this point only in Fixed mode, since
                            // FromScenario drops such documents; the file then keeps the plain
                            // project name.
                            if (doc.Recipient == null)
                                docPath += spreadsheetFileName;
                            else
                            {
                                filePostfix = "_";
                                docPath += Path.GetFileNameWithoutExtension(spreadsheetFileName) + filePostfix
                                     + doc.Recipient.GetFilenamePart() + Path.GetExtension(spreadsheetFileName);
                            }
                            // Example: with "Plan_Ivanov.xlsx" already in a list of one path, the
                            // name becomes "Plan_Ivanov_2.xlsx". Count does not change inside the
                            // loop, so a further clash appends the same number again.
                            while (filesPaths.Contains(docPath, StringComparer.OrdinalIgnoreCase))
                                docPath = Path.ChangeExtension(docPath, null) + "_" + (filesPaths.Count + 1) + Path.GetExtension(spreadsheetFileName);
                            Workbook workbook = SpreadsheetWriter.DocumentToSpreadsheet(doc);
                            OXMLWriter.SaveWorkbook(workbook, docPath);
                            // A path is recorded only after its file is saved, so the cleanup
                            // below deletes only files that were written.
                            filesPaths.Add(docPath);
                        }

                        // sendDocuments shows its own errors and never throws.
                        sendDocuments(filesPaths, mgroup.EmailAddresses);
                    }
                    finally
                    {
                        // The temp files are deleted even if building, saving or sending fails.
                        foreach (var path in filesPaths)
                        {
                            File.Delete(path);
                        }
                    }
                }
                // Shown once all groups are done, even if warnings or send errors were shown along
                // the way.
                MessageBox.Show("Экспорт завершен", "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		    }
		    catch (RestrictionException ex)
		    {
				// Only licensing restrictions are handled here; any other exception leaves Export
				// to its caller.
				Policy.HandleRestrictionException(ex);
		    }
	    }

        /// <summary>
        /// Отправляет документы
        /// </summary>
        private void sendDocuments(IList<string> documentsPaths, IList<string> emails)
        {
            
            // The checks and all sending share one try, so a failure on one address stops the
            // remaining addresses and the error is shown to the user.
            try
            {
                if (documentsPaths == null || documentsPaths.Count == 0)
                    throw new NullDocumentsException();

                if (emails == null || emails.Count == 0)
                    throw new NullEmailsException();

                // Creating the sender validates the email settings, so missing settings surface
                // here as a shown error.
                EmailSender emailSender = new EmailSender();
                foreach (string emailAddr in emails)
                {
                    emailSender.Send(documentsPaths, emailAddr);
                }
            }
            catch (Exception ex)
            {
                PBApp.ShowException(ex);
            }
            
        }

        /// <summary>
        /// Отображает сообщение об ошибке
        /// </summary>
        private void showWarning(Exception ex)
        {
            // The warning shows the exception's message and its Source.
            MessageBox.Show(ex.Message + "\n\nИсточник: " + ex.Source, "Ошибка PlanBridge", 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Исключение из-за пустого email-адреса получателя
        /// </summary>
        public class EmptyRecipientEmailException : Exception
        {
            static string msg = "Email-адрес получателя не может быть пустым";

            /// <summary>
            /// Значение пусто email-адрес получателя 
            /// </summary>
            public EmptyRecipientEmailException()
                : base(msg)
            { }
        }

        /// <summary>
        /// Исключение из-за пустого списка документов для отправки
        /// </summary>
        public class NullDocumentsException : Exception
        {
            static string msg = "Отсутствуют документы для отправки";

            public NullDocumentsException()
                : base(msg)
            { }
        }

        /// <summary>
        /// Исключение из-за пустого списка email-адресов для отправки
        /// </summary>
        public class NullEmailsException : Exception
        {
            static string msg = "Не задано ни одного email-адреса для отправки";

            public NullEmailsException()
                : base(msg)
            { }
        }

        /// <summary>
        /// Pairs the documents to attach with the addresses that receive them. Both lists are
        /// created empty and are filled directly by Export.
        /// </summary>
        private class MailingGroup
        {
            private List<ExchangeDocument.ExchangeDocument> exchangeDocs = new List<ExchangeDocument.ExchangeDocument>();
            private List<string> emailAddresses = new List<string>();

            public List<ExchangeDocument.ExchangeDocument> ExchangeDocs
            {
                get { return exchangeDocs; }
            }

            public List<string> EmailAddresses
            {
                get { return emailAddresses; }
            }
        }
    }
}
