using System.Collections.Generic;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents resources metadata
    /// </summary>
    public class ResourceDataInfo
    {
        private List<ResourceInfo> resources;
        private List<FieldAreaInfo> fieldsArea;

        /// <summary>
        /// Initializes a new instance of the <c>ResourceDataInfo</c> with new
        /// blanc <c>ResourceInfo</c> list, fields area
        /// </summary>
        public ResourceDataInfo()
        {
            // Both lists always exist. NewResources stays null until it is assigned.
            resources = new List<ResourceInfo>();
            fieldsArea = new List<FieldAreaInfo>();
        }

        public List<ResourceInfo> Resources
        {
            get { return this.resources; }
        }

        public NewResourcesInfo NewResources { get; set; }
        public List<FieldAreaInfo> FieldsArea
        {
            get { return this.fieldsArea; }
        }
        
    }
}
