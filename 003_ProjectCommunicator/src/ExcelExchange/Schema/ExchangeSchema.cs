using System;
using System.Xml.Serialization;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    /// <summary>
    /// Serialized by XmlSerializer, which needs the public parameterless constructor and public
    /// settable properties below.
    /// </summary>
    [XmlRoot(IsNullable = false)]
    public class ExchangeSchema
    {
        public ExchangeSchema(string name)
            : this()
        {
            Name = name;
        }

        /// <summary>
        /// Text properties start empty rather than null so ToString can read Description.Length
        /// without a null check.
        /// </summary>
        public ExchangeSchema()
        {
            // A new schema always gets its own GUID; the manager relies on it to find, replace and
            // de-duplicate schemas.
            Guid = System.Guid.NewGuid();
            Name = string.Empty;
            Description = string.Empty;
            ReporterInstruction = string.Empty;
        }
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the schema name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the schema description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Task edit instructions for reporters 
        /// </summary>
        public string ReporterInstruction { get; set; }

        /// <summary>
        /// Specifies when and how tasks should be included into exchange document
        /// </summary>
        public TaskDistributionSettings TaskDistribution { get; set; }

        /// <summary>
        /// Specifies how tasks should be detailed for reporters
        /// </summary>
        public TaskDetalizationSettings TaskDetalization { get; set; }


        public FieldSettings[] Fields { get; set; }

        /// <summary>
        /// Specifies which tasks should be included into output document
        /// </summary>
        public TaskFilterSettings TaskFilter { get; set; }

        /// <summary>
        /// Specifies resource assignments to be included in output document
        /// </summary>
        public AssignmentsDataSettings AssignmentsData { get; set; }

        /// <summary>
        /// Specifies information about resource assignments to be entered by reporters
        /// </summary>
        public NewAssignmentsSettings NewAssignments { get; set; }

        /// <summary>
        /// Specifies information about resources to be entered by reporters
        /// </summary>
        public NewResourcesSettings NewResources { get; set; }

        /// <summary>
        /// Serialized with the schema like the other settings; the default is false.
        /// </summary>
        public bool AllowResFieldsImport { get; set; }


        /// <summary>
        /// Shows the name plus a parenthesised description, cut to 128 characters with "..."
        /// appended; an empty description shows the name alone.
        /// </summary>
        public override string ToString()
        {
            string description = string.Empty;
            if (this.Description.Length > 0)
            {
                if (Description.Length < 128)
                {
                    description = this.Description;
                }
                else
                {
                    // Example: a 200-character description becomes its first 128 characters
                    // followed by "...".
                    description = Description.Substring(0, 128) + "...";
                }

                description = " (" + description + ")";
            }

            return Name + description;
        }

    }
}
