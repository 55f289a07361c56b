/*
 * Defines the record kept for each exported file: project, schema, package, recipient and file
 * location details, plus the dates of its exchange cycle. Setting LastChanged, LastImported or
 * Returned raises PropertyChanged so bound views can refresh. Records sort by PackageCreated.
 * ExchangeType and its subclasses say how the file is exchanged, and EmailSearchInfo holds the
 * search settings for email exchange.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.ExcelExchange.Schema;

namespace ProjectCommunicator.ExcelExchange
{
    public class ExportedDocument : INotifyPropertyChanged, IComparable
    {
        public ExportedDocument()
        {
            // A fresh Guid is assigned here so each new record has an identity even before one is
            // set.
            DocumentGuid = System.Guid.NewGuid();
        }

        #region INotifyProperyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public properties
        public Guid DocumentGuid { get; set; }

        public Guid ProjectGuid { get; set; }

        public string ProjectPath { get; set; }

        public string ProjectName { get; set; }

        public Guid SchemaGuid { get; set; }

        public string SchemaName { get; set; }

        public Guid PackageGuid { get; set; }

        public string Recepient { get; set; }

        public string Address { get; set; }

        public string FileName { get; set; }
        public DateTime PackageCreated { get; set; }

        public DateTime ReturnTill { get; set; }

        DateTime lastChanged;
        public DateTime LastChanged
        {
            get
            {
                return this.lastChanged;
            }
            set
            {
                this.lastChanged = value;
                this.OnPropertyChanged("LastChanged");
            }
        }

        DateTime lastImported;
        public DateTime LastImported
        {
            get
            {
                return this.lastImported;
            }
            set
            {
                this.lastImported = value;
                this.OnPropertyChanged("LastImported");
            }
        }


        DateTime lastSent;

        public DateTime LastSent
        {
            get
            {
                return this.lastSent;
            }
            set
            {
                this.lastSent = value;
            }
        }

        DateTime returned;

        public DateTime Returned
        {
            get
            {
                return this.returned;
            }
            set
            {
                this.returned = value;
                this.OnPropertyChanged("Returned");
            }
        }

        public ExchangeType ExchangeType { get; set; }

        string filePath;

        public string FilePath
        {
            get { return this.filePath; }
            set { this.filePath = value; }
        }

        #endregion

        #region ICompare Members

        /// <summary>
        /// Orders records by PackageCreated only, earlier first, so records with the same
        /// PackageCreated compare as equal. Null or any other type throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is ExportedDocument))
            {
                throw new ArgumentException("Object is not a ExportedDocument");
            }

            var doc = (obj as ExportedDocument);
            return PackageCreated.CompareTo(doc.PackageCreated);
        }

        public string BaseFilePath { get; set; }

        #endregion

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // invocation list, even if a handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// XmlInclude lets XmlSerializer write and read an ExchangeType-typed property that holds any
    /// of the three subclasses, marking the element with its runtime type.
    /// </summary>
    [XmlInclude(typeof(EmailExchangeType))]
    [XmlInclude(typeof(FileExchangeType))]
    [XmlInclude(typeof(SkydriveExchangeType))]
    public abstract class ExchangeType
    {
        private string baseFileName;

        public string BaseFileName
        {
            get
            {
                return baseFileName;
            }
            set
            {
                baseFileName = value;
            }
        }
    }

    public class EmailExchangeType : ExchangeType
    {
        public EmailSearchInfo EmailSearchSettings { get; set; }
    }

    /// <summary>
    /// ExportManager records this type for workbooks saved to disk.
    /// </summary>
    public class FileExchangeType : ExchangeType
    {

    }

    public class SkydriveExchangeType : ExchangeType
    {

    }


    /// <summary>
    /// The parameterless constructor is kept for XmlSerializer, which needs one to rebuild the
    /// object.
    /// </summary>
    public class EmailSearchInfo
    {

        public EmailSearchInfo()
        {
        }

        public EmailSearchInfo(EmailSearchTypes emailSearchType, string[] emails)
        {
            this.emailSearchType = emailSearchType;
            this.emails = emails;
        }

        private EmailSearchTypes emailSearchType;

        public EmailSearchTypes EmailSearchType
        {
            get { return emailSearchType; }
            set { emailSearchType = value; }
        }

        /// <summary>
        /// Defaults to an empty array, so the property is not null unless null is assigned.
        /// </summary>
        private string[] emails = new string[0];

        public string[] Emails
        {
            get { return emails; }
            set { emails = value; }
        }
    }
}
