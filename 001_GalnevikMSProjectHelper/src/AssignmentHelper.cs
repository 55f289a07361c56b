using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Custom functions for working with assignment's fields.
    /// </summary>
    public static class AssignmentHelper
    {
        /// <summary>
        /// Built once in the static constructor and only read afterwards; rows are keyed by the
        /// integer value of PjAssignmentTimescaledData.
        /// </summary>
        private static DataTable assnTimescaledData;

        static AssignmentHelper()
        {
            // Both lookups are loaded from embedded XML on first use of the class; a malformed
            // resource makes the type initializer fail for every later call.
            fields = new AssignmentFieldsReference();
            initAssnTimescaledDataTable();
        }

        private static AssignmentFieldsReference fields;

        /// <summary>
        /// Checks of the assignment's field can be set, taking into account the resource type.
        /// </summary>
        /// <param name="field">The field name constant.</param>
        /// <param name="resType">The resource type of the assignment.</param>
        /// <returns>true - if know that the field is editable; false - otherwise.</returns>
        /// <remarks>It is necessary to check the names and values of the MSP's constants to be in sync with corresponding resource fields dictionaries.</remarks>
        public static bool FieldIsWritable(this PjAssignmentField field, PjResourceTypes resType)
        {
            return fields.IsWritable(field, resType);
        }

        /// <summary>
        /// Checks of the assignment's timescaled data values can be set, taking into account the resource type.
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="resType"></param>
        /// <returns></returns>
        public static bool FieldIsWritable(PjAssignmentTimescaledData dataType, PjResourceTypes resType)
        {
            // An unknown constant gives a null row, and reading the column on it throws, so
            // callers must only pass constants that are listed in the XML.
            DataRow dr = assnTimescaledData.Rows.Find(dataType);
            var access = dr["Access"] as IEnumerable<FieldAccess>;
            if (access != null)
            {
                // ResType is compared with the enum member name, so the XML must spell the names
                // exactly as PjResourceTypes.ToString() returns them; only "RW" counts as
                // writable, and "W" alone does not.
                var f = access.FirstOrDefault(a => a.ResType == resType.ToString());
                return f != null && f.Type == "RW";
            }
            else
                return false;
        }

        /// <summary>
        /// Converts a task field constant to an appropriate (by the name of the field) assignment field constant.
        /// </summary>
        /// <param name="taskField">Task's field constant.</param>
        /// <returns>Assignment field constant.</returns>
        /// <exception cref="Galnevik.MSProjectHelper.NoFieldForConstantException"></exception>
        /// <remarks>Ensures to be in sync with the PjTaskField and PjAssignmentField enumerations.</remarks>
        public static PjAssignmentField GetFieldConstant(this PjField taskField)
        {
            string taskConstantName = taskField.ToString();
            // The prefix check ignores case; the suffix after it is reused as-is, so the
            // assignment enum must have a member with the same field name.
            if (taskConstantName.StartsWith("PjTask", StringComparison.InvariantCultureIgnoreCase))
            {
                string fieldName = taskConstantName.Substring("PjTask".Length);
                try
                {
                    // Enum.Parse throws for a missing name, and the catch turns that into the
                    // domain exception.
                    return (PjAssignmentField)Enum.Parse(typeof(PjAssignmentField), "PjAssignment" + fieldName, true);
                }
                catch
                {
                    throw new NoFieldForConstantException(taskField.ToString());
                }

            }
            else
                throw new NoFieldForConstantException(taskField.ToString());
        }

        /// <summary>
        /// Gets the localized field name of the assignment field constant.
        /// </summary>
        /// <param name="field">Assignment field constant.</param>
        /// <returns>Corresponding field name or (if there is an error) an empty string.</returns>
        public static string GetFieldName(PjAssignmentField field)
        {
            return fields.GetName(field);
        }

        /// <summary>
        /// Gets the localized field name of the assignment timescaled data value constant.
        /// </summary>
        /// <param name="dataType">Timescaled data value constant.</param>
        /// <returns>Corresponding field name or (if there is an error) an empty string.</returns>
        public static string GetFieldName(PjAssignmentTimescaledData dataType)
        {
            // Unlike the lookup above, a missing row here is caught together with a null name and
            // yields an empty string.
            DataRow dr = assnTimescaledData.Rows.Find(dataType);
            try
            {
                // Only Russian UI cultures get the localized column; every other culture gets the
                // neutral name.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "ru")
                    return (string)dr["LocalNameRu"];
                else
                    return (string)dr["NeutralName"];
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the value of the assignment property (the field name) using Reflection technique.
        /// </summary>
        /// <param name="assn"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        /// <exception cref="Galnevik.MSProjectHelper.InvalidAssignmentFieldException"></exception>
        public static object GetFieldValue(this Assignment assn, PjAssignmentField field)
        {
            // The prefix length is 12, so a constant such as "pjAssignmentWork" maps to the
            // property "Work"; this relies on the constant names matching the interop property
            // names.
            string propertyName = field.ToString().Substring("pjAssignment".Length);
            PropertyInfo pi = typeof(Assignment).GetProperty(propertyName);
            if (pi != null)
            {
                return pi.GetValue(assn, null);
            }
            else
                throw new InvalidAssignmentFieldException(propertyName);
        }

        /// <summary>
        /// Sets the value of the assignment property (the field name) using Reflection technique.
        /// </summary>
        /// <param name="assn"></param>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <exception cref="Galnevik.MSProjectHelper.InvalidAssignmentFieldException"></exception>
        /// <exception cref="Galnevik.MSProjectHelper.SetAssignmentFieldException"></exception>
        public static void SetFieldValue(Assignment assn, PjAssignmentField field, object value)
        {
            string propertyName = field.ToString().Substring("pjAssignment".Length);
            PropertyInfo pi = typeof(Assignment).GetProperty(propertyName);
            if (pi != null)
            {
                try
                {
                    pi.SetValue(assn, value, null);
                }
                catch (Exception ex)
                {
                    // The original error is kept as the inner exception; the message reads
                    // assn.ResourceName and assn.TaskName.
                    throw new SetAssignmentFieldException(value, propertyName, assn, ex);
                }
            }
            else
                throw new InvalidAssignmentFieldException(propertyName);
        }

        /// <summary>
        /// Gets the data type of the values in the field.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static FieldDataTypeEnum GetFieldType(PjAssignmentField field)
        {
            return fields.GetDataType(field);
        }

        /// <summary>
        /// Initializes the table with available timescaled data constants, according to rules and their description, specified in the attached XML file.
        /// </summary>
        private static void initAssnTimescaledDataTable()
        {
            assnTimescaledData = new DataTable("AssignmentTimescaledData");

            // BeginLoadData suspends constraint checks and index upkeep while the XML rows are
            // read; EndLoadData checks the primary key again.
            assnTimescaledData.BeginLoadData();
            DataColumn dcKey = assnTimescaledData.Columns.Add("Constant", typeof(int));
            assnTimescaledData.Columns.Add("ConstantName", typeof(string));
            assnTimescaledData.Columns.Add("NeutralName", typeof(string));
            assnTimescaledData.Columns.Add("LocalNameRu", typeof(string));
            assnTimescaledData.Columns.Add("Type", typeof(string));

            // The Access column holds a whole list per row, which the XML reader has to
            // deserialize into FieldAccess objects.
            assnTimescaledData.Columns.Add("Access", typeof(List<FieldAccess>));

            assnTimescaledData.PrimaryKey = new DataColumn[] { dcKey };

            var byteArray = Encoding.UTF8.GetBytes(Resources.AssignmentTimescaledData);
            using (var stream = new MemoryStream(byteArray))
            using (var xr = new XmlTextReader(stream))
                assnTimescaledData.ReadXml(xr);

            assnTimescaledData.EndLoadData();
        }
    }
}
