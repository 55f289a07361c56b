using System;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents a Field
    /// </summary>
    public class FieldInfo
    {    
        private string alias;
        private object value;
        private PjField nativeType;
        private Types type;
        private bool editable;

        /// <summary>
        /// Initialize new instance of <c>FieldInfo</c> class.
        /// </summary>
        /// <param name="alias">Field alias or defautl title</param>
        /// <param name="value">Field value</param>
        /// <param name="nativeType">MS Project native type</param>
        /// <param name="type">User type</param>
        public FieldInfo(string alias, object value, PjField nativeType, Types type, bool editable = true)
        {
            // Editable defaults to true, so a read-only field has to be asked for explicitly.
            this.init(alias, value, nativeType, type, editable);
        }

        /// <summary>
        /// Initialize new instance of <c>FieldInfo</c> class with user type determined
        /// using GetFieldType method.
        /// </summary>
        /// <param name="alias">Field alias or defautl title</param>
        /// <param name="value">Field value</param>
        /// <param name="nativeType">MS Project native type</param>
        public FieldInfo(string alias, object value, PjField nativeType, bool editable = true)
        {
            // The user type is worked out from the Project field's data type instead of being
            // passed in.
            this.init(alias, value, nativeType, FieldInfo.GetFieldType(nativeType), editable);
        }

        /// <summary>
        /// Gets the Alias of the Field as displayed in the Schema
        /// </summary>
        public string Alias
        {
            get { return this.alias; }
        }

        /// <summary>
        /// Gets the value of the Field
        /// </summary>
        public object Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Gets a user type of the Field
        /// </summary>
        public Types Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Gets the native MS Project type of the Field
        /// </summary>
        public PjField NativeType
        {
            get { return this.nativeType; }
        }

        /// <summary>
        /// Gets a value indicating whether the Field is editable
        /// </summary>
        public bool Editable
        {
            get { return this.editable; }
        }

        /// <summary>
        /// Defines type of the Field value
        /// </summary>
        public enum Types : int
        {
            Text = 0,
            Number = 1,
            Flag = 2,
            Date = 3,
            /// <summary>
            /// The values are not consecutive, since 4 and 5 are skipped. Code that casts stored
            /// numbers back to this enum relies on these exact values.
            /// </summary>
            Duration = 6,
            Percent = 7,
            Work = 8,
            Cost = 9
        }

        /// <summary>
        /// Takes any Enum so it can handle both task fields and assignment fields. Any other enum
        /// type falls through to Text.
        /// </summary>
        public static Types GetFieldType(Enum nativeType)
        {
            var ftype = FieldDataTypeEnum.Unknown;

            if (nativeType.GetType() == typeof(PjField))
                ftype = TaskHelper.GetFieldType((PjField)nativeType);
            else if (nativeType.GetType() == typeof(PjAssignmentField))
                ftype = AssignmentHelper.GetFieldType((PjAssignmentField)nativeType);

            switch (ftype)
            {
                case FieldDataTypeEnum.Flag:
                    return Types.Flag;

                case FieldDataTypeEnum.Cost:
                    return Types.Cost;

                case FieldDataTypeEnum.Number:
                    return Types.Number;

                case FieldDataTypeEnum.Text:
                    return Types.Text;

                case FieldDataTypeEnum.Date:
                case FieldDataTypeEnum.Start:
                case FieldDataTypeEnum.Finish:
                    return Types.Date;

                case FieldDataTypeEnum.Duration:
                    return Types.Duration;

                case FieldDataTypeEnum.Percent:
                    return Types.Percent;

                case FieldDataTypeEnum.Work:
                    return Types.Work;

                // Types that are not mapped, including the sentinel, are treated as Text.
                default:
                    return Types.Text;
            }
        }

        private void init(string alias, object value, PjField nativeType, Types type, bool editable)
        {
            this.editable = editable;
            this.alias = alias;
            this.value = value;
            this.nativeType = nativeType;

            this.type = type;
            // A null value keeps the type it was given.
            if (value != null)
            {
                switch (this.Type)
                {
                    case Types.Text:
                        // Text fields always hold a string, so any other value is turned into its
                        // string form.
                        if (value.GetType() != typeof(string))
                            this.value = value.ToString();
                        break;

                    default:
                        // A string in a non-text field turns the field into Text, so it is shown
                        // as typed instead of being read as a number or date.
                        if (value.GetType() == typeof(string))
                            this.type = Types.Text;
                        break;
                }
            }
        }
    }
}
