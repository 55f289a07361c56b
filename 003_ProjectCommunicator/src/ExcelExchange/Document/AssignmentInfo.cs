using System.Collections.Generic;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// An assignment of a specific resource to a specific task
    /// </summary>
    public class AssignmentInfo
    {
        /// <summary>
        /// Both collections always exist, even for an assignment that has no fields or data.
        /// </summary>
        private List<FieldInfo> fields = new List<FieldInfo>();
        private List<TimescaledDataInfo> timescaledData = new List<TimescaledDataInfo>();

        /// <summary>
        /// Initializes the assignment with the specified ID
        /// </summary>
        /// <param name="id">Assignment ID</param>
        public AssignmentInfo(int id)
        {
            this.ID = id;
        }
       
        /// <summary>
        /// Initializes the assignment with a specific resource name
        /// </summary>
        /// <param name="resourceName">name of the resource</param>
        public AssignmentInfo(string resourceName)
        {
            // The ID stays zero, which is the case for an assignment identified only by its
            // resource name.
            this.ResourceName = resourceName;
        }
       
        /// <summary>
        /// Initializes the assignment with the specified ID and resource name
        /// </summary>
        /// <param name="id">Assignment ID</param>
        /// <param name="resourceName">name of the resource</param>
        public AssignmentInfo(int id, string resourceName)
        {
            this.ID = id;
            this.ResourceName = resourceName;
        }

        /// <summary>
        /// Gets a collection of Field values to be exchanged
        /// </summary>
        public List<FieldInfo> Fields
        {
            get { return this.fields; }
        }

        /// <summary>
        /// Gets a collection of timescaled data to be exchanged
        /// </summary>
        public List<TimescaledDataInfo> TimescaledData
        {
            get { return this.timescaledData; }
        }

        /// <summary>
        /// Gets or sets the name of the Resource of the Assignment
        /// </summary>
        public string ResourceName { get; set; }

        /// <summary>
        /// Gets or sets the Assignment ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets remaining work
        /// </summary>
        public double RemainingWork { get; set; }
    }
}
