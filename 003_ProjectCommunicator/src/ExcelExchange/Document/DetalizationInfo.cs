using System.Collections.Generic;

using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents resource usage data detalized by AssignmentInfo
    /// </summary>
    public class DetalizationInfo
    {
       /// <summary>
        /// Gets or sets number of assignments tasks, may be usefull to select between
        /// input or output mode
        /// </summary>
        public int Capacity { get; set; }

        /// <summary>
        /// Collection of tasks having corresponding assignments of the specific resource
        /// </summary>
        private List<TaskInfo> tasks = new List<TaskInfo>();
        /// <summary>
        /// The list always exists. Capacity is set separately and is not kept in step with this
        /// list.
        /// </summary>
        public List<TaskInfo> Tasks
        {
            get { return this.tasks; }
        }
    }
}
