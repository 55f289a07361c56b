/*
 * Defines the serializable options for picking resource assignments and their timescaled data. An
 * assignment search is either a list of resource names or a list of resource group names.
 * AssnTSDSettings pairs a reported and a requested data type with a deviation flag.
 */
using System.Xml.Serialization;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    /// <summary>
    /// Without these XmlInclude attributes, XmlSerializer could not handle a SearchCondition
    /// holding either subclass.
    /// </summary>
    [XmlInclude(typeof(ResourceGroupsCase))]
    [XmlInclude(typeof(ResourceNamesCase))]
    public abstract class AssignmentsSearchCase
    {
    }

    public class ResourceNamesCase : AssignmentsSearchCase
    {
        /// <summary>
        /// The empty constructors exist for XmlSerializer, which creates each object before filling
        /// its properties.
        /// </summary>
        public ResourceNamesCase()
        {
        }

        public ResourceNamesCase(string[] names)
            : base()
        {
            Names = names;
        }

        public string[] Names { get; set; }
    }

    public class ResourceGroupsCase : AssignmentsSearchCase
    {
        public ResourceGroupsCase()
        {
        }

        public ResourceGroupsCase(string[] groupNames)
            : base()
        {
            GroupNames = groupNames;
        }

        public string[] GroupNames { get; set; }
    }

    public class AssnTSDSettings
    {
        public ReportedData ReportedData { get; set; }
        public RequestedData RequestedData { get; set; }
        public bool ShowDeviation { get; set; }

        public AssnTSDSettings()
        {
        }
    }

    /// <summary>
    /// A shared base with no members; ReportedData and RequestedData each carry their own Type
    /// enum.
    /// </summary>
    public abstract class ResourceData
    {
        protected ResourceData()
        {
        }
    }

    public class ReportedData : ResourceData
    {
        public ReportedData()
            : base()
        {
        }

        public ReportedData(ReportedTimescaledDataTypes type)
            : base()
        {
            Type = type;
        }

        public ReportedTimescaledDataTypes Type { get; set; }
    }

    public class RequestedData : ResourceData
    {
        public RequestedData()
        {
        }

        public RequestedData(RequestedTimescaledDataTypes type)
            : base()
        {
            Type = type;
        }

        public RequestedTimescaledDataTypes Type { get; set; }
    }
}
