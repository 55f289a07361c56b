namespace ProjectCommunicator.ExcelExchange.Schema
{
    /// <summary>
    /// Источник данных, определяющий кому отправлять задачу:
    /// по данным ресурса или по данным куратора (личное задание).
    /// 
    /// По умолчанию отправка ведется по данным ресурса.
    /// </summary>
    public enum TaskDistributionTypes
    {
        /// <summary>
        /// Исполнителю - ресурсу задачи.
        /// </summary>
        WorkResource = 0,
        /// <summary>
        /// На ответственного за.
        /// </summary>
        Curator = 1
    }
}
