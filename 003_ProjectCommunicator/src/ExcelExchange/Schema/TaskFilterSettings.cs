/*
 * Holds the name of the filter that chooses which tasks go into the output document.
 */
namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class TaskFilterSettings
    {
        public TaskFilterSettings()
        {

        }

        public TaskFilterSettings(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

    }
}
