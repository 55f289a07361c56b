/*
 * Defines an abstract base class whose only members are protected string constants, the keywords
 * naming grouped spreadsheet ranges for task fields, period dates, data titles, task, assignment
 * and resource identifiers, new entries and the schema name.
 */
using MSProject = Microsoft.Office.Interop.MSProject;

using Galnevik.MSProjectHelper;

namespace ProjectCommunicator
{
	/// <summary>
	/// The class cannot be instantiated, and its protected constants are reachable only from
	/// derived classes.
	/// </summary>
	public abstract class SpreadsheetManager
	{
		// Keywords of grouped row-specified or col-specified data ranges
		protected const string rangeTaskFieldsArea = "FieldsArea";
		protected const string rangePeriodDates = "PeriodDates";
		protected const string rangeReportedDataTitles = "ReportedDataTitles";
		protected const string rangeRequestedDataTitles = "RequestedDataTitles";
		protected const string rangeTaskIds = "TaskIds";
		protected const string rangeAssnIds = "AssnIds";
		protected const string rangeDetTaskNames = "DetTaskNames";
		protected const string rangeNewAssignmentNames = "NewAssignmentNames";
		protected const string rangeSchemaName = "SchemaName";
		protected const string rangeResNames = "ResNames";
		protected const string rangeResIds = "ResIds";
		protected const string rangeResNamesSrc = "ResNamesSrc";
		protected const string rangeNewResources = "NewRes";
		protected const string rangeResFieldsArea = "ResFieldsArea";
	}
}
