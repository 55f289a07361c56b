/*
 * Names three timescaled data kinds, each with a fixed explicit numeric value.
 */
namespace ProjectCommunicator.ExcelExchange.Schema
{
    public enum RequestedTimescaledDataTypes
    {
        // временные данные
        Work = 8,
        ActualWork = 10,
        ActualOvertimeWork = 13,
    }
}
