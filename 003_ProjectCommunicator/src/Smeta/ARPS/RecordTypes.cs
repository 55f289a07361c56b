namespace ProjectCommunicator.Smeta.ARPS
{
    /// <summary>
    /// Типы записей АРПС.
    /// </summary>
    internal enum RecordTypes : short
    {
        /// <summary>
        /// Запись не определена.
        /// </summary>
        None = -1,
        /// <summary>
        /// Раздел сметы.
        /// </summary>
        Chapter = 10,
        /// <summary>
        /// Рабочая позиция (задача).
        /// </summary>
        Task = 20,
        /// <summary>
        /// Ресурс (назначение).
        /// </summary>
        Res = 30,
        /// <summary>
        /// ID документа.
        /// </summary>
        DocID = 3
    }
}
