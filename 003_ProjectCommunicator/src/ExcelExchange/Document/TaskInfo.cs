using System.Collections.Generic;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents a Task
    /// </summary>
    public class TaskInfo
    {
        /// <summary>
        /// The collections are created when the object is built and are only exposed through
        /// getters, so they are never null.
        /// </summary>
        private List<AssignmentInfo> assignments = new List<AssignmentInfo>();
        private List<FieldInfo> fields = new List<FieldInfo>();

        /// <summary>
        /// Initializes the task with the specific name
        /// </summary>
        /// <param name="name">Task Name</param>
        public TaskInfo(string name)
        {
            // Only the name is set. ID keeps its default of zero.
            this.Name = name;
        }

        /// <summary>
        /// Initializes the task with the specific id
        /// </summary>
        /// <param name="id">Task ID</param>
        public TaskInfo(int id)
        {
            // Only the ID is set. Name stays null.
            this.ID= id;
        }

        /// <summary>
        /// Initializes the task
        /// </summary>
        /// <param name="id">Task ID</param>
        /// <param name="name">Task Name</param>
        /// <param name="outlineLevel">Task outline level</param>
        /// <param name="summary">Indicates whether task is summary</param>
        public TaskInfo(int id, string name, short outlineLevel, bool summary)
        {
            this.ID = id;
            this.Name = name;
            this.OutlineLevel = outlineLevel;
            this.Summary = summary;
        }
        
        /// <summary>
        /// Gets a collection of exisiting assignments to this task in the source Project
        /// </summary>
        public List<AssignmentInfo> Assignments
        {
            get { return this.assignments; }
        }
        
        /// <summary>
        /// Gets a collection of Field values to be exchanged
        /// </summary>
        public List<FieldInfo> Fields
        {
            get { return this.fields; }
        }

        /// <summary>
        /// Gets or sets resource timescaled assignment data area metadata
        /// </summary>
        public DetalizationInfo Detalization { get; set; }

        /// <summary>
        /// Gets or sets a collection of Gantt Chart settings
        /// </summary>
        public GanttChartInfo GanttChart { get; set; }

        /// <summary>
        /// Gets or sets a task's ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets a task's Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets outline level of the task
        /// </summary>
        public short OutlineLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a task is summary
        /// </summary>
        public bool Summary { get; set; }

        /// <summary>
        /// Gets or sets new assignments metadata
        /// </summary>
        public NewAssignmentsInfo NewAssignments { get; set; }
    }
}
