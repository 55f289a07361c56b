using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Keeps one DataTable of field descriptions keyed by the integer field id; subclasses add
    /// their own writability columns before calling loadTable.
    /// </summary>
    abstract class FieldsReference
    {
        protected const string FieldIdColumn = "FieldId";
        protected const string ConstantNameColumn = "ConstantName";
        protected const string LocalNameColumn = "LocalName";
        protected const string DataTypeColumn = "DataType";
        protected const string EnterpriseColumn = "Enterprise";

        private DataTable fieldsTable;

        public FieldsReference(string tableName)
        {
            fieldsTable = new DataTable(tableName);
            initFieldsTable();
        }

        protected DataTable FieldsTable
        {
            get { return fieldsTable; }
        }

        /// <summary>
        /// Gets the localized field name.
        /// </summary>
        /// <param name="fieldId">Constant of the field in the table, which is going to be in the localized view.</param>
        /// <returns>Corresponding language name or (if there is an error) an empty string.</returns>
        public string GetName(PjField fieldId)
        {
            // A null row makes the cast throw inside the try block, so missing fields return an
            // empty string instead of failing.
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                return (string)dr[LocalNameColumn];
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the data type of the values in the field.
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public FieldDataTypeEnum GetDataType(PjField fieldId)
        {
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                // Falls back to Text when the row is missing, the type is null or the name is not
                // a FieldDataTypeEnum member.
                return (FieldDataTypeEnum)Enum.Parse(typeof(FieldDataTypeEnum), (string)dr[DataTypeColumn], true);
            }
            catch
            {
                return FieldDataTypeEnum.Text;
            }
        }

        /// <summary>
        /// Creates an instance of the ClientField class which corresponds to the specified field if the field's information is stored in the reference.
        /// </summary>
        /// <param name="fieldId">ID field.</param>
        /// <returns>ClientField class instance</returns>
        public ClientField GetFieldInfo(PjField fieldId)
        {
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            // Returns null for unknown ids; Field<bool> on the Enterprise column throws if the
            // loaded row has no value there.
            if (dr == null) 
                return null;
            else return new ClientField(
                fieldId,
                dr.Field<string>(ConstantNameColumn), 
                dr.Field<string>(LocalNameColumn),
                dr.Field<string>(DataTypeColumn),
                dr.Field<bool>(EnterpriseColumn));
        }

        protected void initFieldsTable()
        {
            DataColumn dcKey = FieldsTable.Columns.Add(FieldIdColumn, typeof(int));
            FieldsTable.Columns.Add(ConstantNameColumn, typeof(string));
            FieldsTable.Columns.Add(LocalNameColumn, typeof(string));
            FieldsTable.Columns.Add(DataTypeColumn, typeof(string));
            FieldsTable.Columns.Add(EnterpriseColumn, typeof(bool));
            FieldsTable.PrimaryKey = new DataColumn[] { dcKey };
        }

        /// <summary>
        /// Loads and prepares data from the Resources.
        /// </summary>
        /// <param name="tableXML">The data should include the descriptions of all field's properties.</param>
        protected void loadTable(string tableXML)
        {
            // The XML of the fields which are predefined in the MSP-components lack the "LocalName" values
            // So two fields are created instead which allow to localize the name in the code
            DataTable fieldsTableTmp = new DataTable(FieldsTable.TableName);
            foreach (DataColumn dc in FieldsTable.Columns)
            {
                // The single LocalName column is replaced by two language columns, so the XML can
                // supply both names and the choice is made once at load time.
                if (dc.ColumnName == LocalNameColumn)
                {
                    fieldsTableTmp.Columns.Add("NeutralName", typeof(string));
                    fieldsTableTmp.Columns.Add("LocalNameRu", typeof(string));
                }
                else
                    fieldsTableTmp.Columns.Add(dc.ColumnName, dc.DataType);
            }
            DataColumn dcKey = fieldsTableTmp.Columns[FieldIdColumn];
            fieldsTableTmp.PrimaryKey = new DataColumn[] { dcKey };

            fieldsTableTmp.BeginLoadData();
            byte[] byteArray = Encoding.UTF8.GetBytes(tableXML);
            using (MemoryStream stream = new MemoryStream(byteArray))
            using (XmlTextReader xr = new XmlTextReader(stream))
                fieldsTableTmp.ReadXml(xr);
            fieldsTableTmp.EndLoadData();

            // Rows are copied column by column from the temporary table into the final one, which
            // has the same columns except the name.
            FieldsTable.BeginLoadData();
            foreach (DataRow drSource in fieldsTableTmp.Rows)
            {
                DataRow dr = FieldsTable.NewRow();
                foreach (DataColumn dc in FieldsTable.Columns)
                {
                    if (dc.ColumnName == LocalNameColumn)
                    {
                        // The UI culture is read at load time, so later changes of culture do not
                        // relocalize names that are already loaded.
                        if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "ru")
                            dr[dc] = drSource["LocalNameRu"];
                        else
                            dr[dc] = drSource["NeutralName"];
                    }
                    else
                        dr[dc] = drSource[dc.ColumnName];
                }
                // Rows without a name in the chosen language are dropped, so GetName and
                // GetFieldInfo treat those fields as unknown.
                if (dr[LocalNameColumn] != DBNull.Value && (string)dr[LocalNameColumn] != string.Empty)
                    FieldsTable.Rows.Add(dr);
            }
            FieldsTable.EndLoadData();
        }
    }

    class TaskFieldsReference : FieldsReference
    {
        protected const string WritableColumn = "Writable";

        public TaskFieldsReference()
            : base("TaskFields")
        {
            // The extra column has to exist before loadTable, because the copy step goes through
            // FieldsTable.Columns.
            FieldsTable.Columns.Add(WritableColumn, typeof(bool));

            loadTable(Resources.TaskFields);
        }

        public bool IsWritable(PjField fieldId)
        {
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                // Missing fields are reported as not writable.
                return (bool)dr[WritableColumn];
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get all fields in the table, filtered by the data type and also by whether it's required to get more fields than those, for which values can be set.
        /// </summary>
        /// <param name="valueType">The data type of the field's values in the string view (Text, Cost, Duration, Date and so on).</param>
        /// <param name="showCalcFields">Identifies whether the calculated fields to be included.</param>
        /// <returns>List of client fields.</returns>
        public List<ClientField> GetListByType(FieldDataTypeEnum? valueType, bool showCalcFields)
        {
            // Sorting goes by the localized name; the data type is compared with the enum member
            // name, so the XML type strings must match it exactly, including case. Results have a
            // null DataType.
            return
                (from dr in FieldsTable.AsEnumerable()
                 where (valueType == null || dr.Field<string>(DataTypeColumn) == valueType.Value.ToString())
                 && (showCalcFields || dr.Field<bool>(WritableColumn))
                 orderby dr.Field<string>(LocalNameColumn)
                 select new ClientField((PjField)dr.Field<int>(FieldIdColumn),
                    dr.Field<string>(ConstantNameColumn), dr.Field<string>(LocalNameColumn),
                    null, dr.Field<bool>(EnterpriseColumn))).ToList();
        }

        /// <summary>
        /// Enterprise fields are always writable and have no constant name; a duplicate id throws a
        /// constraint exception from Rows.Add.
        /// </summary>
        public void AddEnterpriseField(PSI.CustomFieldInfo f)
        {
            DataRow dr = FieldsTable.NewRow();
            dr.SetField(FieldIdColumn, f.Id);
            dr.SetField(LocalNameColumn, f.Name);
            dr.SetField<FieldDataTypeEnum>(DataTypeColumn, f.ApplicationDataType);
            dr.SetField(WritableColumn, true);
            dr.SetField(EnterpriseColumn, true);
            FieldsTable.Rows.Add(dr);
        }
    }

    class ResourceFieldsReference : FieldsReference
    {
        public ResourceFieldsReference()
            : base("ResourceFields")
        {
            FieldsTable.Columns.Add("WritableOnWork", typeof(bool));
            FieldsTable.Columns.Add("WritableOnMaterial", typeof(bool));
            FieldsTable.Columns.Add("WritableOnCost", typeof(bool));

            loadTable(Resources.ResourceFields);
        }

        /// <summary>
        /// Resource types other than the three listed, and unknown fields, return false.
        /// </summary>
        public bool IsWritable(PjField fieldId, PjResourceTypes resType)
        {
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                switch (resType)
                {
                    case PjResourceTypes.pjResourceTypeCost:
                        return (bool)dr["WritableOnCost"];
                    case PjResourceTypes.pjResourceTypeMaterial:
                        return (bool)dr["WritableOnMaterial"];
                    case PjResourceTypes.pjResourceTypeWork:
                        return (bool)dr["WritableOnWork"];
                }
            }
            catch { }
            return false;
        }

        public void AddEnterpriseField(PSI.CustomFieldInfo f)
        {
            DataRow dr = FieldsTable.NewRow();
            dr.SetField(FieldIdColumn, f.Id);
            dr.SetField(LocalNameColumn, f.Name);
            dr.SetField<FieldDataTypeEnum>(DataTypeColumn, f.ApplicationDataType);
            // Enterprise resource fields are marked writable for every resource type.
            dr.SetField("WritableOnCost", true);
            dr.SetField("WritableOnMaterial", true);
            dr.SetField("WritableOnWork", true);
            dr.SetField(EnterpriseColumn, true);
            FieldsTable.Rows.Add(dr);
        }
    }

    class AssignmentFieldsReference : FieldsReference
    {
        public AssignmentFieldsReference()
            : base("AssignmentFields")
        {
            FieldsTable.Columns.Add("WritableOnWork", typeof(bool));
            FieldsTable.Columns.Add("WritableOnMaterial", typeof(bool));
            FieldsTable.Columns.Add("WritableOnCost", typeof(bool));

            loadTable(Resources.AssignmentFields);
        }

        /// <summary>
        /// Gets the localized field name.
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns>Corresponding field name or (if there is an error) an empty string.</returns>
        public string GetName(PjAssignmentField fieldId)
        {
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                return (string)dr[LocalNameColumn];
            }
            catch
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Gets the data type of the values in the field.
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public FieldDataTypeEnum GetDataType(PjAssignmentField fieldId)
        {
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                return (FieldDataTypeEnum)Enum.Parse(typeof(FieldDataTypeEnum), (string)dr[DataTypeColumn], true);
            }
            catch
            {
                return FieldDataTypeEnum.Text;
            }
        }

        /// <summary>
        /// Checks of the field's value can be set for the specific type of resource.
        /// </summary>
        /// <param name="fieldId"></param>
        /// <param name="resType"></param>
        /// <returns>true - if the type of the resource which is the assignment's resource and the assignment's field allow to set the field's values; false - otherwise.</returns>
        public bool IsWritable(PjAssignmentField fieldId, PjResourceTypes resType)
        {
            // The row is keyed by the integer value of the assignment constant, so this uses the
            // assignment ids, not PjField values.
            DataRow dr = FieldsTable.Rows.Find(fieldId);
            try
            {
                switch (resType)
                {
                    case PjResourceTypes.pjResourceTypeCost:
                        return (bool)dr["WritableOnCost"];
                    case PjResourceTypes.pjResourceTypeMaterial:
                        return (bool)dr["WritableOnMaterial"];
                    case PjResourceTypes.pjResourceTypeWork:
                        return (bool)dr["WritableOnWork"];
                }
            }
            catch { }
            return false;
        }
    }
}
