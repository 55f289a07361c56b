/*
 * Sends exported spreadsheet files by SMTP as a separate message for each recipient address. Each
 * message carries every file as an attachment, the localized subject and the given body text.
 * SendDocuments checks its inputs, then connects and logs in with the sending settings before
 * sending. It reports problems through warnings rather than exceptions and returns false if any
 * step or address failed. A failure for one address does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Limilabs.Client.SMTP;
using Limilabs.Mail.Headers;
using Limilabs.Mail.Fluent;
using Limilabs.Client;
using Limilabs.Mail;
using System.IO;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.Settings;


namespace ProjectCommunicator.ExcelExchange.Mail
{
    internal class EmailSender
    {
        /// <summary>
        /// Pairs a spreadsheet file with the document it was made from and, for a resend, the
        /// earlier export record; SendDocuments reads only FilePath.
        /// </summary>
        internal class DocToSend
        {
            public string FilePath { get; set; }
            public ExchangeDocument ExchangeDocument { get; set; }
            public ExportedDocument TrackToResend { get; set; }
        }

        public EmailSender()
        {
            // The sending settings are validated when the sender is constructed.
            MainSettingsManager.Settings.EmailClient.ValidateSending();
        }

        private SendingSettings sendingSettings
        {
            get { return MainSettingsManager.Settings.EmailClient.Sending; }
        }

        public bool SendDocuments(IEnumerable<DocToSend> docs, IList<string> emails, string body)
        {
            var result = true;            
            // docPaths is a lazy query over docs; it is enumerated once for the count and again
            // for every message, so docs must yield the same items each time.
            var docPaths = docs.Select(d => d.FilePath);
            if (docPaths == null || docPaths.Count() == 0)
            {
                PBApp.ShowWarning(TxtMail.EE_NoDocuments, null);
                result = false;
            }
            else if (emails == null || emails.Count == 0)
            {
                PBApp.ShowWarning(TxtMail.EE_NoEmailsProvided, null);
                result = false;
            }
            else
            {
                using (var smtp = new Smtp())
                {
                    smtp.ServerCertificateValidate += CertificateValidator.Validate;

                    try
                    {
                        smtp.Connect(sendingSettings.Server, sendingSettings.Port, sendingSettings.SslEnabled); // Specify true for ConnectSSL

                        try
                        {
                            smtp.UseBestLogin(sendingSettings.Login, sendingSettings.Password);
                            // If MailBox rejects FromAddress with ArgumentException, nothing is
                            // sent and the result is false, but Close still runs.
                            MailBox fromMailBox = null;
                            try
                            {
                                fromMailBox = new MailBox(sendingSettings.FromAddress);
                            }
                            catch (ArgumentException)
                            {
                                PBApp.ShowWarning(string.Format(TxtMail.ES_BadFromAddress, sendingSettings.FromAddress), null);
                                result = false;
                            }
                            if (fromMailBox != null)
                            {
                                foreach (var emailAddress in emails)
                                {
                                    // A new message is built for each address, so every recipient
                                    // gets an individual mail that carries all the attachments.
                                    IFluentMail imail = Limilabs.Mail.Fluent.Mail.Html(string.Empty)
                                                     .Subject(TxtMail.EE_EmailSubject)
                                                     .Text(body);

                                    foreach (var d in docPaths)
                                        imail = imail.AddAttachment(d);

                                    try
                                    {
                                        // An invalid recipient address throws ArgumentException
                                        // here; that address counts as failed and the loop moves
                                        // on. A status other than Success also counts as failed.
                                        var email = imail.From(fromMailBox).To(new MailBox(emailAddress)).Create();
                                        var status = smtp.SendMessage(email);
                                        if (status.Status != SendMessageStatus.Success)
                                            result = false;
                                    }
                                    catch (ArgumentException)
                                    {
                                        result = false;
                                    }
                                }
                                // One summary warning covers every failed address.
                                if (!result)
                                    PBApp.ShowWarning(string.Format(TxtMail.ES_SendingErrors, sendingSettings.Login), null);
                            }

                            smtp.Close();
                        }
                        catch (ServerException ex)
                        {
                            // A login failure skips all sending and Close.
                            PBApp.ShowWarning(string.Format(TxtMail.ES_UnableToLogin, sendingSettings.Login), ex);
                            result = false;
                        }
                    }
                    catch (ServerException)
                    {
                        PBApp.ShowWarning(string.Format(TxtMail.ES_UnableToConnect, sendingSettings.Server, sendingSettings.Port, sendingSettings.SslEnabled ? ", SSL" : string.Empty), null);
                        result = false;
                    }
                }
            }
            return result;
        }
    }
}
