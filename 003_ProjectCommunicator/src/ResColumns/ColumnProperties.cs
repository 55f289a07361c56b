/*
 * Describes one configured resource column: which task field it fills, which resource it follows
 * (by resource code or by group), which way values flow, and which assignment value is used.
 * Instances are stored through XmlSerializer, so only the public read-write properties persist.
 * PjFieldId is derived from FieldId and excluded from the XML. Clone gives list editors a separate
 * copy to change. ToString supplies the Title wherever the object is shown directly, such as in a
 * list box.
 */
using System;
using Microsoft.Office.Interop.MSProject;

using System.Xml.Serialization;

namespace ProjectCommunicator.ResColumns
{
    /// <summary>
    /// Field Name
    /// Resource mapping mode: By Code | By Group
    /// Resource ID - code or group
    /// Direction: From Assignment to Task | From Task to Assignment
    /// Assignment Data Type: Work | Actual Work | Baseline Work | Cost | Actual Cost | Baseline Cost | Material Label | Work Until Status Date | % Work Complete
    /// </summary>
    [XmlRootAttribute(IsNullable = false)]
    public class ColumnProperties
    {
        public string Title { get; set; }
        public int FieldId { get; set; }
        public string ResourceId { get; set; }
        public ColumnIdentificationModes IdentificationMode { get; set; }
        public ColumnDirections Direction { get; set; }
        public AssignmentDataTypes AssignmentDataType { get; set; }
        /// <summary>
        /// Only the integer FieldId is serialized; this property casts it to PjField on each read,
        /// so the two can never disagree.
        /// </summary>
        [XmlIgnore]
        public PjField PjFieldId { get {return (PjField)FieldId;} }

        /// <summary>
        /// Returns the localized display text for a data type, or an empty string for a value that
        /// has no case here.
        /// </summary>
        public static string AssignmentDataTypeToString(AssignmentDataTypes dt)
        {
            switch (dt)
            {
                case AssignmentDataTypes.Work:
                    return TxtResColumns.DataType_Work;
                case AssignmentDataTypes.ActualWork:
                    return TxtResColumns.DataType_ActualWork;
                case AssignmentDataTypes.BaselineWork:
                    return TxtResColumns.DataType_BaselineWork;
                case AssignmentDataTypes.Cost:
                    return TxtResColumns.DataType_Cost;
                case AssignmentDataTypes.ActualCost:
                    return TxtResColumns.DataType_ActualCost;
                case AssignmentDataTypes.BaselineCost:
                    return TxtResColumns.DataType_BaselineCost;
                case AssignmentDataTypes.MaterialLabel:
                    return TxtResColumns.DataType_MaterialLabel;
                case AssignmentDataTypes.WorkUntilStatusDate:
                    return TxtResColumns.DataType_WorkUntilStatusDate;
                case AssignmentDataTypes.PctWorkComplete:
                    return TxtResColumns.DataType_PctWorkComplete;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Copies all six stored properties into a new instance, so editing the copy leaves the
        /// original untouched until it is explicitly replaced.
        /// </summary>
        public ColumnProperties Clone()
        {
            return new ColumnProperties { AssignmentDataType = this.AssignmentDataType, Direction = this.Direction,
                FieldId = this.FieldId, IdentificationMode = this.IdentificationMode, ResourceId = this.ResourceId, Title = this.Title };
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
