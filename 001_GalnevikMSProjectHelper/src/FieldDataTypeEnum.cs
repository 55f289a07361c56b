namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// The kind of value a field holds. The names are the DataType strings of the field catalogues.
    /// </summary>
    public enum FieldDataTypeEnum
    {
        Unknown,
        Text,
        Number,
        Cost,
        Duration,
        Work,
        Percent,
        Date,
        Start,
        Finish,
        Flag,
        OutlineCode,
        Enterprise
    }
}
