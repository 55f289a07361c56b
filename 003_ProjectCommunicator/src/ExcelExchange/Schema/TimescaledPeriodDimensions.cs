namespace ProjectCommunicator.ExcelExchange.Schema
{
    /// <summary>
    /// Диапазон периодов для временных данных.
    /// </summary>
    public enum TimescaledPeriodDimensions
    {
        /// <summary>
        /// Value 1 is skipped. Keep the explicit values unchanged when adding members.
        /// </summary>
        Year = 0,
        Month = 2,
        Week = 3,
        Day = 4
    }
}
