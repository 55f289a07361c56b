namespace ProjectCommunicator.ResColumns
{
    /// <summary>
    /// Режимы идентификации назначения: по группе, или по коду ресурса.
    /// </summary>
    public enum ColumnIdentificationModes
    {
        /// <summary>
        /// По группе ресурса.
        /// </summary>
        ByGroup = 1,
        /// <summary>
        /// По коду ресурса.
        /// </summary>
        ByCode = 2
    }
}
