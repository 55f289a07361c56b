using System.Collections.Generic;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents new resource metadata
    /// </summary>
    public class NewResourcesInfo
    {
        /// <summary>
        /// Gets or sets number of new resources, may be usefull to select between
        /// input or output mode
        /// </summary>
        public int Capacity { get; set; }

        /// <summary>
        /// Collection of resources
        /// </summary>
        private List<ResourceInfo> resources = new List<ResourceInfo>();
        /// <summary>
        /// The list always exists. Capacity is not kept in step with its count.
        /// </summary>
        public List<ResourceInfo> Resources
        {
            get { return this.resources; }
        }
    }
}
