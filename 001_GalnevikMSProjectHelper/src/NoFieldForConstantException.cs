using System;
using System.Linq;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Errors on transition from task to assignment field constant.
    /// </summary>
    public class NoFieldForConstantException : Exception
    {
        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="fieldConstant">The task field constant whose name will be offered to the user.</param>
        public NoFieldForConstantException(string fieldConstant)
            : base(string.Format(TxtGeneral.Exception_NoFieldForConstant, fieldConstant)) { }
    }
}
