using System;
using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Errors on using Reflection to set assignment field value.
    /// </summary>
    public class SetAssignmentFieldException : Exception
    {
        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="value">Value which it was attempted to be set to the property.</param>
        /// <param name="fieldName">Name of the property which could not be set in the Assignment object.</param>
        /// <param name="assn">Assignment object with which the corresponding action was performed.</param>
        /// <param name="internalException">MSP exception which has caused the current exception to appear. May be either empty or set to null.</param>
        public SetAssignmentFieldException(object value, string fieldName, Assignment assn, Exception internalException = null) 
            : base(string.Format(TxtGeneral.Exception_SetAssignmentField, value, fieldName, assn.ResourceName, assn.TaskName), internalException)
        { }
    }
}
