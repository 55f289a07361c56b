using System;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents a column area information. Column area includes column title
    /// column type and whether it's editable
    /// </summary>
    public class FieldAreaInfo
    {
        /// <summary>
        /// Initializes a new instance of the <c>FieldAreaInfo</c>
        /// </summary>
        /// <param name="alias">Title to be displayed</param>
        /// <param name="nativeType">Type of the field in the source Project</param>
        /// <param name="editable">Indicates whether the Field is editable</param>
        public FieldAreaInfo(string alias, PjField nativeType, bool editable=true)
        {
            // This describes one column heading, while FieldInfo carries the values under that
            // heading.
            this.Alias = alias;
            this.NativeType = nativeType;
            this.Editable = editable;
        }

        /// <summary>
        /// Gets or sets a Field alias -- a title to be displayed
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets a type of the field in the source Project
        /// </summary>
        public PjField NativeType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Field is editable
        /// </summary>
        public bool Editable { get; set; }
    }
}
