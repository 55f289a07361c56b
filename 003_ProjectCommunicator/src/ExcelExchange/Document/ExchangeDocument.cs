using System.Collections.Generic;

using ProjectCommunicator.ExcelExchange.Schema;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents data to/from the Excel document
    /// </summary>
    public class ExchangeDocument
    {
        private List<TaskInfo> tasks;
        private List<FieldAreaInfo> fieldTitles;

        /// <summary>
        /// Initializes and exchange document
        /// </summary>
        public ExchangeDocument()
        {
            // Starts as empty rather than null, so an instruction can be written without a null
            // check.
            this.ReporterInstruction = string.Empty;
            
            this.tasks = new List<TaskInfo>();
            this.fieldTitles = new List<FieldAreaInfo>();
            // Properties is never null after construction, which the import code depends on when
            // it reads Modified and DocumentGuid.
            Properties = new DocumentProperties();
        }

        /// <summary>
        /// Gets or sets the name of the Project the data belongs to
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the name of the Schema used to exchange data
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Gets or sets instructions to the recepient
        /// </summary>
        public string ReporterInstruction { get; set; }          

        /// <summary>
        /// Gets a collection of tasks exchanged
        /// </summary>
        public List<TaskInfo> Tasks
        {
            get { return this.tasks; }
        }

        /// <summary>
        /// Gets a collection of titles to the Fields columns
        /// </summary>
        public List<FieldAreaInfo> FieldsArea
        {
            get { return this.fieldTitles; }
        }

        /// <summary>
        /// Gets or sets timescaled assignment data area metadata
        /// </summary>
        public TSDAreaInfo TimescaledArea { get; set; }

        /// <summary>
        /// Gets or sets the recepient, an email address for mail delivery
        /// </summary>
        public DocRecipientInfo Recipient { get; set; }        

        /// <summary>
        /// Gets or sets resource data
        /// </summary>
        public ResourceDataInfo ResourceData { get; set; }

        /// <summary>
        /// Holds document metadata, including the GUID used to match a returned document to its
        /// tracking row.
        /// </summary>
        public DocumentProperties Properties { get; set; }

    }
}
