namespace ProjectCommunicator.ResColumns
{
    /// <summary>
    /// Типы данных, используемые колонками данных ресурсов.
    /// </summary>
    public enum AssignmentDataTypes
    {
        /// <summary>
        /// Трудозатраты.
        /// </summary>
        Work = 1,
        /// <summary>
        /// Фактические трудозатраты (факт).
        /// </summary>
        ActualWork = 2,
        /// <summary>  
        /// Базовые трудозатраты.
        /// </summary>
        BaselineWork = 3,

        /// <summary>
        /// Стоимость.
        /// </summary>
        Cost = 4,
        /// <summary>
        /// Фактическая стоимость.
        /// </summary>
        ActualCost = 5,
        /// <summary>
        /// Базовая стоимость.
        /// </summary>
        BaselineCost = 6,

        /// <summary>
        /// Values 7 to 9 continue the numbering after the cost types. Keep the explicit numbers
        /// fixed when adding members.
        /// </summary>
        MaterialLabel = 7,

        WorkUntilStatusDate = 8,
        PctWorkComplete = 9
    }
}
