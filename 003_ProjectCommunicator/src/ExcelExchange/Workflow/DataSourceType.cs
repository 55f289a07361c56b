namespace ProjectCommunicator.ExcelExchange.Workflow
{
    /// <summary>
    /// Тип источника данных данных.
    /// </summary>
    internal enum DataSourceType
    {
        /// <summary>
        /// Представление, ведущее работу с массивом строк.
        /// </summary>
        ArrayString = 0,

        /// <summary>
        /// Представление, ведущее работу с коллекцией сущностей Person.
        /// </summary>
        ListPerson = 1,

        /// <summary>
        /// Таблица MasterDataSet. 
        /// </summary>
        DataTable = 2,

        /// <summary>
        /// Представление таблицы MasterDataSet.
        /// </summary>
        DataView = 3
    }
}
