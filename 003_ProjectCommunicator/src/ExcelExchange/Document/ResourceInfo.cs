using System.Collections.Generic;

using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents a Resource info in the disribution area
    /// when a single resource has several corresponding resources
    /// in the source Project it presented in the document with 
    /// <c>DocRecipientInfo</c> list with related <c>ResoureInfo</c> instances
    /// </summary>
    public class ResourceInfo
    {
        /// <summary>
        /// Initializes a new instance without fields
        /// </summary>
        public ResourceInfo()
        {}

        /// <summary>
        /// Initializes a new instance with fields settings
        /// </summary>
        /// <param name="id">Resource ID</param>
        /// <param name="fields">Field values of the resource</param>
        public ResourceInfo(int id, IEnumerable<FieldInfo> fields)
        {
            this.ID = id;
            // A null fields argument causes AddRange to throw.
            this.fields.AddRange(fields);
        }

        /// <summary>
        /// Initializes a new instance with fields settings
        /// </summary>
        /// <param name="name">Resource Name</param>
        /// <param name="id">Resource ID</param>
        /// <param name="fields">Field values of the resource</param>
        public ResourceInfo(string name, int id, IEnumerable<FieldInfo> fields)
        {
            this.Name = name;
            this.ID = id;
            this.fields.AddRange(fields);
        }

        /// <summary>
        /// Gets or sets the Resource Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Resource ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets a collection of Field values to be exchanged
        /// </summary>
        private List<FieldInfo> fields = new List<FieldInfo>();
        /// <summary>
        /// Created when the object is built, so a resource made with the empty constructor still
        /// has an empty list.
        /// </summary>
        public List<FieldInfo> Fields
        {
            get { return this.fields; }
        }
    }
}
