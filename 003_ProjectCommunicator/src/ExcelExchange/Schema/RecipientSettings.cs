/*
 * Names one recipient in a task distribution list; the empty constructor serves XmlSerializer.
 */
namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class RecipientSettings
    {
        public RecipientSettings()
        {

        }

        public RecipientSettings(string name)
        {
            Name = name;
        }
        public string Name { get; set; }
    }
}
