/*
 * Holds a Capacity count and a DisableSummary flag for task detail given to reporters; the empty
 * constructor serves XmlSerializer.
 */
namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class TaskDetalizationSettings
    {
        public TaskDetalizationSettings()
        {
        }

        public TaskDetalizationSettings(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; set; }
        public bool DisableSummary { get; set; }
    }
}
