/*
 * Holds an ordered list of resource column definitions, each pairing a title and field id with a
 * resource, how that resource is identified (by group or by code), a transfer direction and an
 * assignment data type. The list can be edited by position, and InitDefaults or InitTest replace
 * it with a fixed set. The public parameterless constructor, settable list and XmlRoot attribute
 * let XmlSerializer build and save instances.
 */
namespace ProjectCommunicator.ResColumns
{
    #region Using directives

    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using System.Windows.Forms.Design;

    #endregion


    /// <summary>
    /// Represents settings for columns of resources.
    /// </summary>
    [XmlRootAttribute(IsNullable = false)]
    public class ResColumnsSettings
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the ResColumnsSettings class.
        /// </summary>
        public ResColumnsSettings()
        {
            // Starts with an empty list rather than null, so AddColumn works on a fresh instance
            // without first calling InitDefaults or InitTest.
            Columns = new List<ColumnProperties>();
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets Columns.
        /// </summary>
        public List<ColumnProperties> Columns
        {
            // The public setter lets a caller or the serializer swap in a whole new list. The
            // index-based methods below act on whichever list is current at the time of the call.
            get;
            set;
        }

        #endregion


        #region Public Methods and Operators

        /// <summary>
        /// Adds the given column.
        /// </summary>
        /// <param name="col">
        /// The column to add.
        /// </param>
        public void AddColumn(ColumnProperties col)
        {
            // Appends to the end with no check for null or for a repeated field id, so the
            // position of a column equals the order in which it was added.
            Columns.Add(col);
        }


        /// <summary>
        /// Replaces current settings of the column with given index
        /// with new properties.
        /// </summary>
        /// <param name="index">
        /// The index of a column.
        /// </param>
        /// <param name="col">
        /// The new settings for the column.
        /// </param>
        public void ReplaceColumn(int index, ColumnProperties col)
        {
            // The index must be in the range 0 to Count-1, otherwise the List indexer throws
            // ArgumentOutOfRangeException. The new column keeps the old column's position.
            Columns[index] = col;
        }


        /// <summary>
        /// Deletes the column with the given index.
        /// </summary>
        /// <param name="index">
        /// The index of a column to delete.
        /// </param>
        public void DeleteColumn(int index)
        {
            // Later columns shift down by one, so indexes a caller still holds go stale. For
            // example, deleting index 0 from three columns moves the former index 2 to index 1.
            Columns.RemoveAt(index);
        }


        /// <summary>
        /// Loads default columns into the current settings.
        /// </summary>
        public void InitDefaults()
        {
            // Clearing first makes the defaults replace the current columns instead of being
            // appended, so repeated calls still leave exactly three columns.
            Columns.Clear();
            // The resource group is read from the main settings when this method runs. The string
            // is stored in the column, so a later change to that setting does not update columns
            // that already exist.
            Columns.Add(
                new ColumnProperties
                    {
                        Title = TxtResColumns.DefaultColumnTitle1,
                        FieldId = 188743768,
                        ResourceId = ProjectCommunicator.Settings.MainSettingsManager.Settings.WorkVolumeResGroup,
                        IdentificationMode = ColumnIdentificationModes.ByGroup,
                        Direction = ColumnDirections.AssignmentToTask,
                        AssignmentDataType = AssignmentDataTypes.Work
                    });
            // Like the first column, this uses the same group and the same AssignmentToTask
            // direction, but carries the material label instead of work.
            Columns.Add(
                new ColumnProperties
                    {
                        Title = TxtResColumns.DefaultColumnTitle2,
                        FieldId = 188743734,
                        ResourceId = ProjectCommunicator.Settings.MainSettingsManager.Settings.WorkVolumeResGroup,
                        IdentificationMode = ColumnIdentificationModes.ByGroup,
                        Direction = ColumnDirections.AssignmentToTask,
                        AssignmentDataType = AssignmentDataTypes.MaterialLabel
                    });
            // This is the only default column with the TaskToAssignment direction, and it is
            // paired with actual work.
            Columns.Add(
                new ColumnProperties
                    {
                        Title = TxtResColumns.DefaultColumnTitle3,
                        FieldId = 188743769,
                        ResourceId = ProjectCommunicator.Settings.MainSettingsManager.Settings.WorkVolumeResGroup,
                        IdentificationMode = ColumnIdentificationModes.ByGroup,
                        Direction = ColumnDirections.TaskToAssignment,
                        AssignmentDataType = AssignmentDataTypes.ActualWork
                    });
        }


        /// <summary>
        /// Clears the list and loads nine fixed columns whose titles and resource identifiers are
        /// literals, not values taken from settings or resource texts.
        /// </summary>
        public void InitTest()
        {
            // Clearing first means a repeated call leaves nine columns, not eighteen.
            Columns.Clear();
            // The first four columns share one group literal and differ only in field id,
            // direction and data type.
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Объем (для ввода)",
                    FieldId = 188743768,
                    ResourceId = "Объем",
                    IdentificationMode = ColumnIdentificationModes.ByGroup,
                    Direction = ColumnDirections.TaskToAssignment,
                    AssignmentDataType = AssignmentDataTypes.Work
                });
            // This reuses the field id of the third default column, but with the AssignmentToTask
            // direction, where InitDefaults uses TaskToAssignment.
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Объем (назначенный)",
                    FieldId = 188743769,
                    ResourceId = "Объем",
                    IdentificationMode = ColumnIdentificationModes.ByGroup,
                    Direction = ColumnDirections.AssignmentToTask,
                    AssignmentDataType = AssignmentDataTypes.Work
                });
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Базовый объем",
                    FieldId = 188743770,
                    ResourceId = "Объем",
                    IdentificationMode = ColumnIdentificationModes.ByGroup,
                    Direction = ColumnDirections.AssignmentToTask,
                    AssignmentDataType = AssignmentDataTypes.BaselineWork
                });
            // This closes the group-identified block with actual work flowing TaskToAssignment,
            // matching the direction used for actual work in InitDefaults.
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Фактический объем",
                    FieldId = 188743771,
                    ResourceId = "Объем",
                    IdentificationMode = ColumnIdentificationModes.ByGroup,
                    Direction = ColumnDirections.TaskToAssignment,
                    AssignmentDataType = AssignmentDataTypes.ActualWork
                });

            // From here on, the resource is identified by code rather than by group. The plan and
            // actual pair for one code use opposite directions.
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Бетон (план)",
                    FieldId = 188743982,
                    ResourceId = "БЕТ",
                    IdentificationMode = ColumnIdentificationModes.ByCode,
                    Direction = ColumnDirections.AssignmentToTask,
                    AssignmentDataType = AssignmentDataTypes.Work
                });
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Бетон (факт)",
                    FieldId = 188743983,
                    ResourceId = "БЕТ",
                    IdentificationMode = ColumnIdentificationModes.ByCode,
                    Direction = ColumnDirections.TaskToAssignment,
                    AssignmentDataType = AssignmentDataTypes.ActualWork
                });
            // This pair uses cost and baseline cost on a second code, again one column per
            // direction.
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Кирпич (затраты)",
                    FieldId = 188743984,
                    ResourceId = "КИР",
                    IdentificationMode = ColumnIdentificationModes.ByCode,
                    Direction = ColumnDirections.AssignmentToTask,
                    AssignmentDataType = AssignmentDataTypes.Cost
                });
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Кирпич (базовые затраты)",
                    FieldId = 188743985,
                    ResourceId = "КИР",
                    IdentificationMode = ColumnIdentificationModes.ByCode,
                    Direction = ColumnDirections.TaskToAssignment,
                    AssignmentDataType = AssignmentDataTypes.BaselineCost
                });

            // This is identified by group again and reuses the field id, direction and data type
            // of the second default column.
            Columns.Add(
                new ColumnProperties
                {
                    Title = "Единицы измерения",
                    FieldId = 188743734,
                    ResourceId = "Объем",
                    IdentificationMode = ColumnIdentificationModes.ByGroup,
                    Direction = ColumnDirections.AssignmentToTask,
                    AssignmentDataType = AssignmentDataTypes.MaterialLabel
                });
        }
        #endregion
    }
}
