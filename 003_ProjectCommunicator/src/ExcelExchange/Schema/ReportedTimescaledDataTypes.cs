/*
 * Names timescaled data kinds, each with a fixed explicit numeric value that is not sequential.
 */
namespace ProjectCommunicator.ExcelExchange.Schema
{
    public enum ReportedTimescaledDataTypes
    {
        // временные данные
        Work = 8,
        BaselineWork = 16,
        
        ActualCost = 28,
        Cost = 26,
        BaselineCost = 32
    }
}
