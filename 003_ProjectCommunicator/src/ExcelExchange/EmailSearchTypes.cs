namespace ProjectCommunicator.ExcelExchange
{
    /// <summary>
    /// Способ определения вложления письма как связанной области.
    /// </summary>
    public enum EmailSearchTypes
    {
        /// <summary>
        /// New members should be appended so the existing ordinals stay the same.
        /// </summary>
        FromScenario,
        Fixed
    }
}
