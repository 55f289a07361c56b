using System.Collections.Generic;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents new assignment metadata
    /// </summary>
    public class NewAssignmentsInfo
    {
        /// <summary>
        /// Gets or sets number of recource assignments to the task, may be usefull to select between
        /// input or output mode
        /// </summary>
        public int Capacity { get; set; }

        /// <summary>
        /// Collection of assignments
        /// </summary>
        private List<AssignmentInfo> assignments = new List<AssignmentInfo>();
        /// <summary>
        /// The list always exists. Capacity is a separate value and is not worked out from this
        /// list.
        /// </summary>
        public List<AssignmentInfo> Assignments
        {
            get { return this.assignments; }
        }
    }
}
