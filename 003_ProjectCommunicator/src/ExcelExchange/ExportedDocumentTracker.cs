using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.Properties;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.ExcelExchange
{
    /// <summary>
    /// Implements singleton access.
    /// </summary>
    internal class ExportedDocumentTracker
    {
        private static ExportedDocumentTracker instance = null;

        /// <summary>
        /// Contains information about exported documents used for tracking their return
        /// </summary>
        private BindingList<ExportedDocument> documents = new BindingList<ExportedDocument>();
        /// <summary>
        /// The tracking file sits in the settings directory, so the tracker shares its location
        /// with the other stored settings.
        /// </summary>
        private string documentsPath = SettingsStore.SettingsDirectory + "DocumentTracking.xml";

        /// <summary>
        /// Initializes and read DocTracking metadata file from the disk
        /// </summary>
        private ExportedDocumentTracker()
        {
            // The first run writes an empty file, so later reads always find one that can be
            // parsed.
            try
            {                
                if (File.Exists(this.documentsPath))
                    Read();
                else
                    Write();
            }
            catch (Exception e)
            {
                // Any read or write failure is wrapped as a settings-loading error, which means a
                // corrupt tracking file stops creation of the instance.
                throw new Settings.SettingsLoadingException(e, TxtExcel.Tracker_FileLoadEx);
            }
        }

        /// <summary>
        /// Gets singleton instance of ExportedDocumentTracker
        /// </summary>
        public static ExportedDocumentTracker Instance
        {
            // Lazy creation without a lock assumes the instance is only ever reached from a single
            // thread, such as the UI thread.
            get
            {
                if (instance == null)
                    instance = new ExportedDocumentTracker();

                return instance;
            }
        }

        /// <summary>
        /// This is the live list, so changes made through it stay in memory until Write is called.
        /// </summary>
        public BindingList<ExportedDocument> Documents
        {
            get { return this.documents; }
        }

        /// <summary>
        /// Writes DocTracking metadata file to the disk
        /// </summary>
        public void Write()
        {
            // FileMode.Create truncates any existing file, so every call rewrites the whole list
            // of tracked documents.
            XmlSerializer ser = new XmlSerializer(typeof(ExportedDocument[]));
            using (FileStream fs = new FileStream(documentsPath, FileMode.Create))
            {
                var arr = (from d in this.documents select d).ToArray();
                ser.Serialize(fs, arr);
            }
        }

        /// <summary>
        /// Reads DocTracking metadata file from the disk
        /// </summary>
        public void Read()
        {
            // Existing entries are cleared first, so a read fully replaces the in-memory state
            // instead of merging into it.
            this.documents.Clear();

            if (File.Exists(this.documentsPath))
            {                
                XmlSerializer ser = new XmlSerializer(typeof(ExportedDocument[]));
                using (FileStream fs = new FileStream(documentsPath, FileMode.Open))
                {
                    // The file must hold an ExportedDocument array, the same shape that Write
                    // produces.
                    ExportedDocument[] arr = (ExportedDocument[])(ser.Deserialize(fs));
                    foreach (var d in arr)
                    {
                        this.documents.Add(d);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the return data of a tracked document and writes the tracking file.
        /// </summary>
        /// <param name="documentGuid">A unique identifier of the document</param>
        /// <param name="returned">DateTime representation of the last time the document was returned</param>
        /// <param name="lastImported">DateTime representation of the last time the document was imported</param>
        public void ModifyRow(Guid documentGuid, DateTime returned, DateTime lastImported)
        {
            // A GUID with no tracked document changes nothing, but the file is still rewritten.
            var doc = (from d in this.documents where d.DocumentGuid == documentGuid select d).FirstOrDefault();
            if (doc != null)
            {
                // Returned only ever moves forward, so importing an older copy of a document never
                // moves its return date back.
                doc.Returned = (returned > doc.Returned) ? returned : doc.Returned;
                doc.LastImported = lastImported;
            }
            Write();
        }

        /// <summary>
        /// Creates a new ExportedDocument
        /// </summary>        
        /// <returns>ExportedDocument to be added.</returns>
        public ExportedDocument NewDocument(Guid documentGuid, string projectPath, string projectName, Guid projectGuid, 
                                            string schemaName, Guid schemaGuid, Guid packageGuid, string recepient, 
                                            string address, string fileName, DateTime packageCreated, DateTime sentDate, ExchangeType type, string baseFilePath)
        {
            // A limit of zero or less means there is no deadline. In that case ReturnTill stays
            // DateTime.MinValue.
            int returnLimit = Settings.MainSettingsManager.Settings.DocReturnLimit;

            ExportedDocument d = new ExportedDocument
                {
                    DocumentGuid = documentGuid,
                    ProjectPath = projectPath,
                    ProjectName = projectName,
                    ProjectGuid = projectGuid,
                    SchemaName = schemaName,
                    SchemaGuid = schemaGuid,
                    PackageGuid = packageGuid,
                    Recepient = recepient,
                    Address = address,
                    FileName = fileName,
                    PackageCreated = packageCreated,
                    LastSent = sentDate,
                    ReturnTill = (returnLimit > 0) ? packageCreated.AddDays(returnLimit) : DateTime.MinValue,
                    ExchangeType = type,
                    FilePath = (type is FileExchangeType) ? address + Path.DirectorySeparatorChar + fileName : null,
                    BaseFilePath = baseFilePath
                };
            return d;
        }

        /// <summary>
        /// Adds a document to the tracked documents and writes the tracking file.
        /// </summary>
        /// <param name="doc">New document</param>
        public void AddDocuments(ExportedDocument doc)
        {
            this.documents.Add(doc);
            Write();
        }

        /// <summary>
        /// Adds a collection of documents to the tracked documents and writes the tracking file.
        /// </summary>
        public void AddDocuments(IEnumerable<ExportedDocument> documents)
        {
            foreach (var d in documents)
                this.documents.Add(d);

            Write();
        }

        /// <summary>
        /// Retrieves a list of exported documents by project and schema. 
        /// </summary>
        /// <param name="projGuid">Guid of the relevant project</param>
        /// <param name="schemaGuid">Guid of the relevant schema</param>
        /// <returns>Documents found.</returns>
        public IEnumerable<ExportedDocument> FindDocuments(Guid projGuid, Guid schemaGuid)
        {
            // The query is deferred, so the caller sees the list as it is when enumerating, not as
            // it was when this method was called.
            var queryByParam = from d in this.documents where d.ProjectGuid == projGuid && d.SchemaGuid == schemaGuid select d;

            return (queryByParam);

        }

        /// <summary>
        /// Returns true if at least one document was exported by the same project with the same schema.
        /// </summary>
        /// <param name="projGuid">Project guid</param>
        /// <param name="schemaGuid">Schema guid</param>
        public bool DocumentExists(Guid projGuid, Guid schemaGuid)
        {
            var queryByParam = FindDocuments(projGuid, schemaGuid);
            return queryByParam != null && queryByParam.Count() > 0;
        }

        /// <summary>
        /// Returns true if there is a package of documents exported by the same project with the same schema 
        /// and not returned yet.
        /// </summary>
        /// <param name="projGuid">Project guid</param>
        /// <param name="schemaGuid">Schema guid</param>
        public bool SimilarPackageExists(Guid projGuid, Guid schemaGuid)
        {
            var queryByParam = FindDocuments(projGuid, schemaGuid);
            if (queryByParam != null)
            {
                // A LastImported of DateTime.MinValue marks a document that has never been
                // imported. One such document is enough to count its package as pending.
                var queryByPackage = from d in queryByParam where d.LastImported == DateTime.MinValue group d by d.PackageGuid; //find not imported packages
                if (queryByPackage.Count() > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Prepares document resending by assigning the required guid and return it
        /// if resending is not required returns null
        /// </summary>
        /// <param name="ef">Document being exported</param>
        /// <param name="packageTracks">Tracked documents of the previously exported package</param>
        internal static ExportedDocument PrepareToResend(ExchangeDocument ef, IEnumerable<ExportedDocument> packageTracks)
        {
            // Returns null when there are no earlier tracks, when no recipient matches, or when
            // the matching document has already been imported.
            if (packageTracks != null)
            {
                // With no recipient on the new document, the first tracked entry is taken whatever
                // its recipient. Otherwise, recipients are matched by their ToString text.
                var doc = packageTracks.FirstOrDefault(d => ef.Recipient == null || d.Recepient.ToString() == ef.Recipient.ToString());
                if (doc != null && doc.LastImported == DateTime.MinValue)
                { //if this is the same resource exchange the same document
                    // The earlier GUID is reused, so when the document comes back it updates the
                    // existing tracking row rather than adding an unmatched one.
                    ef.Properties.DocumentGuid = doc.DocumentGuid;

                    return doc;
                }
            }

            return null;
        }
       
        private DataTable initDocsTable()
        {
            // Create a new table.
            DataTable table = new DataTable("DocumentTracking");

            // Add columns to the table.
            DataColumn idColumn = table.Columns.Add("DocumentGuid", typeof(System.Guid));
            table.Columns.Add("ProjectGuid", typeof(System.Guid));            
            table.Columns.Add("ProjectPath", typeof(string));
            table.Columns.Add("ProjectName", typeof(string));
            table.Columns.Add("SchemaGuid", typeof(System.Guid));
            table.Columns.Add("SchemaName", typeof(string));
            table.Columns.Add("PackageGuid", typeof(System.Guid));
            table.Columns.Add("Recepient", typeof(string));
            table.Columns.Add("Address", typeof(string));
            table.Columns.Add("FileName", typeof(string));
            table.Columns.Add("PackageCreated", typeof(System.DateTime));
            table.Columns.Add("Returned", typeof(System.DateTime));
            table.Columns.Add("ReturnTill", typeof(System.DateTime));
            table.Columns.Add("LastChanged", typeof(System.DateTime));
            table.Columns.Add("LastImported", typeof(System.DateTime));

            // Set the primary key column.
            table.PrimaryKey = new DataColumn[] { idColumn };

            return table;
        }
    }
}
