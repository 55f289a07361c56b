/*
 * Groups the assignment export options: timescaled data layout, whether fields are shown, and
 * which resources' assignments are selected.
 */
namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class AssignmentsDataSettings
    {
        public TimescaledDataSettings TimescaledData { get; set; }
        public bool ShowFields { get; set; }
        public AssignmentsSearchCase SearchCondition { get; set; }

        public AssignmentsDataSettings()
        {
        }

    }
}
