/*
 * Holds one count, Capacity, for assignments entered by reporters; the empty constructor serves
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class NewAssignmentsSettings
    {
        public NewAssignmentsSettings()
        {
        }

        public NewAssignmentsSettings(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; set; }
    }
}
