namespace ProjectCommunicator.ExcelExchange.Workflow
{
    /// <summary>
    /// Метод привязки данных к колонкам таблицы отправки.
    /// </summary>
    internal enum ColumnBindingMethod
    {
        /// <summary>
        /// No value is written for the column. Enabled and Custom differ only in whether the column
        /// description or the task supplies the value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Запись значения колонки, базируясь на её описании. Используется для стандартных колонок.
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// Установка пользовательского значения. При создании каждый таск получает доступ к
        /// делегату колонки, после чего может установить для таскового представления
        /// её значение.
        /// </summary>
        Custom = 2
    }
}
