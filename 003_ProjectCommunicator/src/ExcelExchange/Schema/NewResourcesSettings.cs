/*
 * Holds one Capacity value for new resources entered by reporters; the empty constructor serves
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class NewResourcesSettings
    {
        public NewResourcesSettings()
        {
        }

        public NewResourcesSettings(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; set; }
    }
}
