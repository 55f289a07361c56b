using System;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Errors on using Reflection to get or set field value for assignment.
    /// </summary>
    public class InvalidAssignmentFieldException : Exception
    {
        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="fieldName">Name of the property which cannot be found in the Assignment object.</param>
        public InvalidAssignmentFieldException(string fieldName) 
            : base(string.Format(TxtGeneral.Exception_InvalidAssignmentField, fieldName)) { }
    }
}
