using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    /// <summary>
    /// The names of the timescaled data types; their values are Microsoft Project's.
    /// </summary>
    public static class TimescaledDataTypesExtensions
    {
        public static string GetFieldName(this ReportedTimescaledDataTypes type)
        {
            return AssignmentHelper.GetFieldName((PjAssignmentTimescaledData)type);
        }

        public static string GetFieldName(this RequestedTimescaledDataTypes type)
        {
            return AssignmentHelper.GetFieldName((PjAssignmentTimescaledData)type);
        }
    }
}
