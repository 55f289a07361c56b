/*
 * Downloads new messages from a POP3 mailbox, saves each .xlsx attachment into the email documents
 * folder and returns one EmailDocument per saved file. ReceiveDocuments connects with the
 * receiving settings and lists all UIDs on the server. It skips any UID already in the message-ID
 * cache, which the constructor loads from disk. After each message is processed, its UID is added
 * and the whole cache is rewritten. getDocumentsFromEmail picks a free file name for each
 * attachment. Connection and login failures show a warning and return whatever was collected up to
 * that point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using Limilabs.Client;
using Limilabs.Client.POP3;
using System.Linq;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.ExcelExchange.Mail
{
    internal class EmailReceiver
    {
        #region Nested types
        /// <summary>
        /// Wraps the exception that stopped the data folder from being created, under a fixed
        /// localized message.
        /// </summary>
        public class DataFolderCreationException : Exception
        {
            public DataFolderCreationException(Exception innerException) : base(TxtMail.ER_IncomingFolderEx, innerException)
            {
            }
        }

        [Serializable]
        public class MessageIdCollection : KeyedCollection<string, string>
        {
            /// <summary>
            /// Reads the cache as an XML string array and drops null and duplicate entries, because
            /// a KeyedCollection throws on a duplicate key. If the content can't be deserialized,
            /// an empty collection is returned, so every message on the server then counts as new.
            /// The FileStream is opened outside the try, so a missing file throws to the caller.
            /// </summary>
            public static MessageIdCollection Load(string filename)
            {
                MessageIdCollection result = null;
                using (var f = new FileStream(filename, FileMode.Open))
                {
                    var serializer = new XmlSerializer(typeof(string[]));
                    try
                    {
                        result = new MessageIdCollection();
                        foreach (var id in (string[])serializer.Deserialize(f))
                        {
                            if (id != null && !result.Contains(id))
                                result.Add(id);
                        }
                    }
                    catch
                    {
                        result = new MessageIdCollection();
                    }
                }
                return result;
            }

            /// <summary>
            /// Overwrites the file with the current IDs as an XML string array, which is the format
            /// Load reads.
            /// </summary>
            public void Serialize(string filename)
            {
                using (var f = new FileStream(filename, FileMode.Create))
                {
                    var serializer = new XmlSerializer(typeof(string[]));
                    serializer.Serialize(f, this.ToArray());
                }
            }

            /// <summary>
            /// Each ID is its own key, so Contains(string) is a keyed lookup and adding the same ID
            /// twice throws.
            /// </summary>
            protected override string GetKeyForItem(string item)
            {
                return item;
            }
        }
        #endregion
        #region Private fields

        private ReceivingSettings receivingSettings
        {
            get { return MainSettingsManager.Settings.EmailClient.Receiving; }
        }
        /// <summary>
        /// Both paths are built by plain concatenation, so SettingsDirectory has to end with a
        /// directory separator.
        /// </summary>
        private string dataDescXmlPath = SettingsStore.SettingsDirectory + "lastEmailDocs.xml";
        private string msgIdCachePath = SettingsStore.SettingsDirectory + "messageIdCache.bin";

        #endregion


        public EmailReceiver()
        {
            // The receiving settings are validated before the cache is touched. The cache is
            // loaded only when its file exists, because Load opens it with FileMode.Open.
            MainSettingsManager.Settings.EmailClient.ValidateReceiving();
            if (File.Exists(msgIdCachePath))
                msgIdCache = MessageIdCollection.Load(msgIdCachePath);
            else
                msgIdCache = new MessageIdCollection();
        }

        private MessageIdCollection msgIdCache;
 
        public EmailDocument[] ReceiveDocuments()
        {
            // Creates the target folder on demand. A failure is rethrown as
            // DataFolderCreationException before any connection is opened.
            if (!Directory.Exists(dataFolder))
            {
                try
                {
                    Directory.CreateDirectory(dataFolder);
                }
                catch (Exception ex)
                {
                    throw new DataFolderCreationException(ex);
                }
            }

            // Contains all received documents
            var documents = new List<EmailDocument>();

            using (var pop = new Pop3())
            {
                pop.ServerCertificateValidate += CertificateValidator.Validate;
                try
                {
                    // A ServerException here skips the login and goes to the outer handler, which
                    // warns with the server, the port and the SSL flag.
                    pop.Connect(this.receivingSettings.Server, this.receivingSettings.Port, this.receivingSettings.SslEnabled); // Use only this call to add SSL to the connection
                    try
                    {
                        pop.Login(receivingSettings.Login, receivingSettings.Password);
                        var uids = pop.GetAll();
                        // Only UIDs absent from the cache are downloaded. This code deletes
                        // nothing from the server, so the cache is what keeps old messages from
                        // being imported again.
                        foreach (var uid in uids.Where(i => !msgIdCache.Contains(i)))
                        {
                            var builder = new MailBuilder();
                            var email = builder.CreateFromEml(pop.GetMessageByUID(uid));
                            documents.AddRange(getDocumentsFromEmail(email));

                        	// The UID is recorded and the file rewritten after every message, so a
                        	// failure on a later message does not make earlier ones be fetched
                        	// again. A message whose attachment save throws never reaches this
                        	// line and stays uncached.
                        	msgIdCache.Add(uid);
                            msgIdCache.Serialize(msgIdCachePath);
                        }
                    }
                    catch (ServerException ex)
                    {
                        // A login or retrieval failure ends the loop but keeps the documents
                        // already collected, and Close still runs afterwards.
                        PBApp.ShowWarning(string.Format(TxtMail.ER_UnableToLogin, receivingSettings.Login), ex);
                    }
                    pop.Close();
                }
                catch (ServerException)
                {
                    PBApp.ShowWarning(string.Format(TxtMail.ER_UnableToConnect, receivingSettings.Server, receivingSettings.Port, receivingSettings.SslEnabled ? ", SSL" : string.Empty), null);
                }
            }
            // May be empty, for example when the connection or the login failed.
            return documents.ToArray();
        }

        /// <summary>
        /// Saves each attachment whose SafeFileName has a .xlsx extension in any letter case and
        /// builds its EmailDocument; other attachments are ignored. The counter restarts at zero
        /// for every attachment.
        /// </summary>
        private IList<EmailDocument> getDocumentsFromEmail(IMail email)
        {
            var list = new List<EmailDocument>();
            foreach (var attachment in email.Attachments)
            {
                if (Path.GetExtension(attachment.SafeFileName).Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
                {
                    var filename = dataFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + attachment.SafeFileName;
                    var counter = 0;
                    var safeName = attachment.SafeFileName;
                    // Avoids overwriting earlier files: "a.xlsx" becomes "a (1).xlsx", then
                    // "a (2).xlsx", each name built from the attachment's own.
                    while (File.Exists(filename))
                    {
                        counter++;
                        safeName = Path.GetFileNameWithoutExtension(attachment.SafeFileName) + string.Format(" ({0})", counter.ToString()) + Path.GetExtension(attachment.SafeFileName);
                        filename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + safeName;
                    }
                    attachment.Save(filename);
                    // FileName is the name actually used on disk, while OriginalFileName is the
                    // attachment's raw name. When there are several From mailboxes, their names
                    // and addresses are joined with commas in the same order.
                    var doc = new EmailDocument()
                    {
                        FromName = joinNames(email.From),
                        FromAddress = joinAddresses(email.From),
                        FilePath = filename,
                        OriginalFileName = attachment.FileName,
                        FileName = safeName,
                    };
                    // Received keeps DateTime's default value when the message has no date.
                    if (email.Date != null)
                        doc.Received = (DateTime)email.Date;
                    list.Add(doc);
                }
            }
            return list;
        }
        private string joinNames(IList<MailBox> mailboxes)
        {
            return string.Join(",", new List<MailBox>(mailboxes).ConvertAll<string>(m => m.Name).ToArray());
        }
        private string joinAddresses(IList<MailBox> mailboxes)
        {
            return string.Join(",", new List<MailBox>(mailboxes).ConvertAll<string>(m => m.Address).ToArray());
        }
        
        
        private string dataFolder
        {
            get { return SettingsStore.EmailDocumentsDirectory; }
        }
    }
}
