/*
 * Exports the active project as spreadsheets and mails them. CommonExport drives the interactive
 * path: it checks that sending is enabled, asks for a schema and recipients, and warns about an
 * earlier similar package. It then calls ExportWithSchema and records the returned exports in the
 * tracker. ExportWithSchema builds exchange documents from the schema and groups them, either
 * under one fixed address list or per recipient from the scenario. It writes each document to a
 * temporary .xlsx file, sends each group through EmailSender and turns each sent file into a
 * tracked ExportedDocument. When sentTracks is given, only matched documents are sent again, and
 * they reuse their earlier identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Interop.MSProject;
using Galnevik.SpreadsheetInterop;
using Galnevik.MSProjectHelper;
using ProjectCommunicator.EmailExchange;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Mail;
using ProjectCommunicator.Settings;
using ProjectCommunicator.Licensing;

namespace ProjectCommunicator
{
    public class ExportManager
    {
        public static void CommonExport()
        {
            // When sending is disabled the user may open the settings dialog, but the export stops
            // either way and has to be started again.
            if (!MainSettingsManager.Settings.EmailClient.SendingEnabled)
            {
                if (MessageBox.Show(TxtMail.SendingDisabled, "PlanBridge", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    using (var settingsFrm = new FrmMainSettings())
                    {
                        settingsFrm.ShowDialog();
                    }                        
                }
                return;
            }

            var proj = PBApp.MSPApp.ActiveProject;

            if (proj == null)
            {
                MessageBox.Show(TxtExcel.ExportProjectNotActive, TxtExcel.ExportProjectNotActive_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            var frm = new FrmSelectSchema(ExchangeSchemasManager.Schemas);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                var xchSchema = frm.SelectedSchema;
                // An earlier package for the same server project and schema needs confirmation.
                // Declining throws AbortOperationException, which leaves this method to its
                // caller.
                if (ExportedDocumentTracker.Instance.SimilarPackageExists(new Guid(proj.GetServerProjectGuid()), xchSchema.Guid))
                {
                    var dr = MessageBox.Show(string.Format(TxtExcel.EM_SimilarPackages), "PlanBridge",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes)
                        throw new AbortOperationException();
                }

                var settings = new EmailExchangeType();
                using (var recFrm = new FrmSelectRecepients())
                {
                    if (recFrm.ShowDialog() == DialogResult.OK)
                    {
                        settings.EmailSearchSettings = recFrm.Value;
                        try
                        {
              				var eds = ExportWithSchema(proj, xchSchema, settings);
                            // If ExportWithSchema aborts on a failed send, it has already added
                            // the groups sent so far, and this line is skipped.
                            ExportedDocumentTracker.Instance.AddDocuments(eds);
                            MessageBox.Show(TxtExcel.ExportCompleted, "PlanBridge",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (ExchangeDocumentCreator.FilteringException)
                        {
                            PBApp.ShowWarning("Exchange document generation failed. Unable to apply filter specified in the scheme settings. Please disable the split view of Gantt chart.", null);
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Returns the export records of the files that were sent. Every new document in a run
        /// shares one package Guid and one creation time. A RestrictionException is handed to
        /// Policy, and the records gathered up to that point are returned.
        /// </summary>
        internal static List<ExportedDocument> ExportWithSchema(Project proj, ExcelExchange.Schema.ExchangeSchema schema, EmailExchangeType exchangeSettings, IEnumerable<ExportedDocument> sentTracks = null)
        {
            var result = new List<ExportedDocument>();
            var es = exchangeSettings.EmailSearchSettings; 

  
            //string proj name without extension
            var filename = Path.GetFileNameWithoutExtension(proj.Name) + @".xlsx";

            try
            {
                var e = new ExchangeDocumentCreator(PBApp.MSPApp, proj, schema);
                var docs = e.Create();
                // group docs for mailing
                var mailingGroups = new List<MailingGroup>();
                
                switch (es.EmailSearchType)
                {
                    // Fixed mode puts every document into one group addressed to all configured
                    // emails. An empty list only shows a warning, so nothing is sent.
                    case EmailSearchTypes.Fixed:
                        var emailAddresses = es.Emails;
                        if (emailAddresses.Length == 0)
                        {
                            PBApp.ShowWarning(TxtMail.EE_EmptyEmail, null);
                        }
                        else
                        {
                            var mg = new MailingGroup();
                            mg.EmailAddresses.AddRange(es.Emails);
                            mg.ExchangeDocs.AddRange(docs);
                            mailingGroups.Add(mg);
                        }
                        break;
                    // Documents are grouped by Recipient, and those without one are dropped. A
                    // recipient whose address is exactly an empty string gets a warning and its
                    // group is skipped.
                    case EmailSearchTypes.FromScenario:
                        var docsGroupedByEmail = from f in docs
                                                 where f.Recipient != null
                                                 group f by f.Recipient;
                        foreach (var docGrpByEmail in docsGroupedByEmail)
                        {
                            var email = docGrpByEmail.Key.EmailAddress;
                            if (email == string.Empty)
                            {
                                PBApp.ShowWarning(TxtMail.EE_EmptyEmail, null);
                            }
                            else
                            {
                                var mg = new MailingGroup();
                                mg.EmailAddresses.Add(docGrpByEmail.Key.EmailAddress);
                                mg.ExchangeDocs.AddRange(docGrpByEmail);
                                mailingGroups.Add(mg);
                            }
                        }
                        break;
                    // Any other search type produces no groups, so nothing is sent and the result
                    // is empty.
                    default:
                        break;
                }

                // Taken once per run, so all groups share the same package identifier and time.
                var packageGuid = Guid.NewGuid();
                var packageCreated = DateTime.Now;
                foreach (var mailGrp in mailingGroups)
                {
                    var tempfiles = new List<string>();
                    var filesToSend = new List<EmailSender.DocToSend>();
                    // make spreadsheets
                    foreach (var doc in mailGrp.ExchangeDocs)
                    {
                        // Example: for project Plan.mpp and a recipient whose filename part is X,
                        // the file is Plan_X.xlsx in the temp folder; without a recipient it is
                        // Plan.xlsx.
                        var tempfile = Path.GetTempPath() + Path.DirectorySeparatorChar;
                        //file name
                        if (doc.Recipient == null)
                        {
                            tempfile += filename;
                        }
                        else
                        {
                            var suffix = "_";

                            //file name with identifier
                            tempfile += Path.GetFileNameWithoutExtension(filename) + suffix + doc.Recipient.GetFilenamePart() + Path.GetExtension(filename);
                        }
                        // Without sentTracks every document is written. With sentTracks, only the
                        // documents for which PrepareToResend returns a track are written, and the
                        // rest are skipped.
                        var t = ExportedDocumentTracker.PrepareToResend(doc, sentTracks);
                        if (sentTracks == null || t != null)
                        {
                            var w = SpreadsheetWriter.DocumentToSpreadsheet(doc);
                            OXMLWriter.SaveWorkbook(w, tempfile, false);
                            tempfiles.Add(tempfile);
                            filesToSend.Add(new EmailSender.DocToSend() 
                                { FilePath = tempfile, ExchangeDocument = doc, TrackToResend = t });
                        }    
                    }
                    // A group whose documents were all skipped sends nothing.
                    if (tempfiles.Count > 0)
                    {
                        var emailsender = new EmailSender();
                        // A failed send aborts all remaining groups; the groups already sent are
                        // recorded first, and the failed group's files are removed.
                        if (!emailsender.SendDocuments(filesToSend, mailGrp.EmailAddresses, schema.ReporterInstruction))
                        {
                            ExportedDocumentTracker.Instance.AddDocuments(result);
                            tempfiles.ForEach(File.Delete);
                            throw new AbortOperationException();
                        }
                        foreach (var s in filesToSend)
                        {
                            var d = s.ExchangeDocument;
                            // A resend keeps its original document Guid, package Guid and package
                            // creation time. The second date argument is always this run's
                            // packageCreated.
                            var edoc = ExportedDocumentTracker.Instance.NewDocument(
                                s.TrackToResend == null ? d.Properties.DocumentGuid : s.TrackToResend.DocumentGuid,
                                proj.Path,
                                d.ProjectName,
                                new Guid(proj.GetServerProjectGuid()),
                                schema.Name,
                                schema.Guid,
                                s.TrackToResend == null ? packageGuid : s.TrackToResend.PackageGuid,                                                    
                                d.Recipient != null ? d.Recipient.ToString() : string.Empty,
                                string.Join("; ", mailGrp.EmailAddresses.ToArray()),
                                Path.GetFileName(s.FilePath),
                                s.TrackToResend == null ? packageCreated: s.TrackToResend.PackageCreated,
                                packageCreated,
                                exchangeSettings,
                                filename);
                            result.Add(edoc);
                            // The temp file is removed once its record is made.
                            File.Delete(s.FilePath);
                        }
                    }
                    

                }
            }
            catch (RestrictionException exc)
            {
                Policy.HandleRestrictionException(exc);
            }

            return result;
        }

        /// <summary>
        /// Holds a list of documents together with the addresses that all of them go to. Both lists
        /// are created once and filled through the getters.
        /// </summary>
        private class MailingGroup
        {
            public List<ExchangeDocument> ExchangeDocs
            {
                get { return exchangeDocs; }
            }
            private List<ExchangeDocument> exchangeDocs = new List<ExchangeDocument>();
            public List<string> EmailAddresses
            {
                get { return emailAddresses; }
            }
            private List<string> emailAddresses = new List<string>();
        }
    }
}
