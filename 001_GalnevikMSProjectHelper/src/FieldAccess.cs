using System;
using System.Linq;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Represents the resource type access of some field.
    /// </summary>
    /// <remarks>
    /// The class is used in the XML serialization. That is why it must have null constructor and properties with get-set methods.
    /// </remarks>
    public class FieldAccess
    {
        /// <summary>
        /// Nullconstructor for XML serialization.
        /// </summary>
        public FieldAccess() { }

        /// <summary>
        /// Constructor which allows to fill the class instance by values with a simple code.
        /// </summary>
        /// <param name="resType">The resource type.</param>
        /// <param name="type">Access type.</param>
        public FieldAccess(string resType, string type)
        {
            // Values are stored as given; both are compared as strings later, so the spelling must
            // match the PjResourceTypes member names and the access codes.
            ResType = resType;
            Type = type;
        }

        /// <summary>
        /// Some resource type from the PjResourceTypes enum.
        /// </summary>
        /// <example>Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeCost</example>
        public string ResType { get; set; }

        /// <summary>
        /// The access value: R - read; W - write; RW - read/write; N - none.
        /// </summary>
        public string Type { get; set; }
    }
}
