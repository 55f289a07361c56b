using System;
using System.Collections.Generic;

using MSProject = Microsoft.Office.Interop.MSProject;

using Galnevik.MSProjectHelper;
using ProjectCommunicator.ExchangeSchema;

namespace ProjectCommunicator.ExchangeDocument
{
	/// <summary>
	/// Предоставляет доступ к данным документа обмена данными.
	/// </summary>
	public class ExchangeDocument
	{
		/// <summary>
		/// Lists are created in the constructor and are never null; TimescaledArea, Recipient and
		/// ResourceData stay null until set.
		/// </summary>
		private List<TaskInfo> tasks;
		private List<FieldAreaInfo> fieldTitles;

		public ExchangeDocument()
		{
			// Only ReporterInstruction gets a non-null default; ProjectName and SchemaName start
			// as null.
			ReporterInstruction = string.Empty;
			this.tasks = new List<TaskInfo>();
			this.fieldTitles = new List<FieldAreaInfo>();
		}

		/// <summary>
		/// Имя проекта.
		/// </summary>
		public string ProjectName { get; set; }

		/// <summary>
		/// Имя схемы обмена данными.
		/// </summary>
		public string SchemaName { get; set; }

		/// <summary>
		/// Инструкция для получателя документа.
		/// </summary>
		public string ReporterInstruction { get; set; }

		/// <summary>
		/// Возвращает коллекцию задач проекта.
		/// </summary>
		public List<TaskInfo> Tasks
		{
			get { return tasks; }
		}

		/// <summary>
		/// Возвращает коллекцию полей задач.
		/// </summary>
		public List<FieldAreaInfo> FieldsArea
		{
			get { return fieldTitles; }
		}

		public TSDAreaInfo TimescaledArea { get; set; }

		/// <summary>
		/// Прелоставляет сведения о назначении документа.
		/// </summary>
		public DocRecipientInfo Recipient { get; set; }

		/// <summary>
		/// Возвращает данные о ресурсах проекта.
		/// </summary>
		public ResourceDataInfo ResourceData { get; set; }
	}

	/// <summary>
	/// Предоставляет доступ к данным о задаче проекта.
	/// </summary>
	public class TaskInfo
	{
		private List<AssignmentInfo> assignments = new List<AssignmentInfo>();
		private List<FieldInfo> fields = new List<FieldInfo>();

		public TaskInfo(string name)
		{
			this.Name = name;
		}

		public TaskInfo(int id)
		{
			this.ID = id;
		}

		public TaskInfo(int id, string name, short outlineLevel, bool summary)
		{
			this.ID = id;
			this.Name = name;
			this.OutlineLevel = outlineLevel;
			this.Summary = summary;
		}

		/// <summary>
		/// Возвращает коллекцию назначений ресурсов данной задаче.
		/// </summary>
		public List<AssignmentInfo> Assignments
		{
			get { return assignments; }
		}

		/// <summary>
		/// Возвращает коллекцию полей задачи.
		/// </summary>
		public List<FieldInfo> Fields
		{
			get { return fields; }
		}

		/// <summary>
		/// Возвращает или задает данные детализации.
		/// </summary>
		public DetalizationInfo Detalization { get; set; }

		/// <summary>
		/// Возвращает или задает данные временных периодов для координатной шкалы диаграммы Ганта.
		/// </summary>
		public GanttChartInfo GanttChart { get; set; }

		/// <summary>
		/// Возвращает идентификатор задачи.
		/// </summary>
		public int ID { get; set; }

		/// <summary>
		/// Возвращает имя задачи.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Возвращает уровень задачи в иерархии задач проекта.
		/// </summary>
		public short OutlineLevel { get; set; }

		/// <summary>
		/// Свойство, указывающее на то, является ли данная задача суммарной.
		/// </summary>
		public bool Summary { get; set; }

		/// <summary>
		/// Возвращает данные о привязке ресурсов к задаче.
		/// </summary>
		public NewAssignmentsInfo NewAssignments { get; set; }
	}

	/// <summary>
	/// Предоставляет доступ к данным о назначении ресурса задаче.
	/// </summary>
	public class AssignmentInfo
	{
		private List<FieldInfo> fields = new List<FieldInfo>();
		private List<TimescaledDataInfo> timescaledData = new List<TimescaledDataInfo>();
		
		public AssignmentInfo(int id)
		{
			ID = id;
		}

		public AssignmentInfo(string resourceName)
		{
			ResourceName = resourceName;
		}

		public AssignmentInfo(int id, string resourceName)
		{
			ID = id;
			ResourceName = resourceName;
		}

		/// <summary>
		/// Возвращает коллекцию полей назначения ресурса.
		/// </summary>
		public List<FieldInfo> Fields
		{
			get { return fields; }
		}

		/// <summary>
		/// Возвращает коллекцию значений по временным интервалам.
		/// </summary>
		public List<TimescaledDataInfo> TimescaledData
		{
			get { return timescaledData; }
		}

		/// <summary>
		/// Название ресурса, назначенного задаче.
		/// </summary>
		public string ResourceName { get; set; }

		/// <summary>
		/// Идентификатор назначения.
		/// </summary>
		public int ID { get; set; }
	}

	/// <summary>
	/// Предоставляет доступ к значению поля задачи или назначения и к его описанию.
	/// </summary>
	public class FieldInfo
	{
		/// <summary>
		/// Duration is pinned to 6, so Percent, Work and Cost become 7, 8 and 9. Values 4 and 5 are
		/// left unused. Reordering members changes these numbers.
		/// </summary>
		public enum Types { Text, Number, Flag, Date, Duration = 6, Percent, Work, Cost }
		
		private string alias;
		private object value;
		private MSProject.PjField nativeType;
		private Types type = Types.Text;

		public FieldInfo(string alias, object value, MSProject.PjField nativeType, Types type)
		{
			init(alias, value, nativeType, type);
		}

		public FieldInfo(string alias, object value, MSProject.PjField nativeType)
		{
			init(alias, value, nativeType, GetFieldType(nativeType));
		}

		/// <summary>
		/// Псевдоним, заменяющий название поля.
		/// </summary>
		public string Alias
		{
			get { return alias; }
		}

		/// <summary>
		/// Значение поля.
		/// </summary>
		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Тип поля.
		/// </summary>
		public Types Type
		{
			get { return type; }
		}

		/// <summary>
		/// Тип поля в понимании MS Project.
		/// </summary>
		public MSProject.PjField NativeType
		{
			get { return nativeType; }
		}

		/// <summary>
		/// Only PjField and PjAssignmentField are recognised. Any other enum type, or a field kind
		/// not listed below, maps to Text.
		/// </summary>
		public static FieldInfo.Types GetFieldType(Enum nativeType)
		{
			FieldDataTypeEnum nativeFieldType = FieldDataTypeEnum.pjUnknownField;
			
			// An exact type comparison is used, so both enum types are matched by identity, not by
			// assignability.
			if (nativeType.GetType() == typeof(MSProject.PjField))
				nativeFieldType = TaskHelper.GetFieldType((MSProject.PjField)nativeType);
			else if (nativeType.GetType() == typeof(MSProject.PjAssignmentField))
				nativeFieldType = AssignmentHelper.GetFieldType((MSProject.PjAssignmentField)nativeType);

			switch (nativeFieldType)
			{
				case FieldDataTypeEnum.pjNumberField:
					return Types.Number;

				case FieldDataTypeEnum.pjDateField:
				// Creation times are grouped with dates. Ordinary and elapsed durations map to
				// Types.Duration.
				case FieldDataTypeEnum.pjCreationtimeField:
					return Types.Date;

				case FieldDataTypeEnum.pjDurationField:
				case FieldDataTypeEnum.pjElapsedDurationField:
					return Types.Duration;

				case FieldDataTypeEnum.pjPercentField:
					return Types.Percent;

				case FieldDataTypeEnum.pjWorkField:
					return Types.Work;

				case FieldDataTypeEnum.pjCurrencyField:
					return Types.Cost;
			}

			return Types.Text;
		}

		private void init(string alias, object value, MSProject.PjField nativeType, Types type)
		{
			this.alias = alias;
			this.value = value;
			this.nativeType = nativeType;
			this.type = type;

			// A null value keeps the requested type as given.
			if (value != null)
			{
				switch (Type)
				{
					// Text fields always hold a string, so a number 5 is stored as "5".
					case Types.Text:
						if (value.GetType() != typeof(string))
							this.value = value.ToString();
						break;

					default:
						// A non-text field given a string is downgraded to Text. For example, a
						// Number field whose value is "n/a" ends up with Type == Text.
						if (value.GetType() == typeof(string))
							this.type = Types.Text; // If the field value isn't numeric - it's text.
						break;
				}
			}
		}
	}

	/// <summary>
	/// Предоставляет доступ к детализированным данным по проекту.
	/// </summary>
	public class DetalizationInfo
	{
		public int Capacity { get; set; }

		public List<TaskInfo> Tasks
		{
			get { return tasks; }
		}

		private List<TaskInfo> tasks = new List<TaskInfo>();
	}

	/// <summary>
	/// Предоставляет доступ к данным временного периода для координатной шкалы диаграммы Ганта.
	/// </summary>
	public class TimePeriod
	{
		/// <summary>
		/// The time of day is dropped, and Finish is the last day of the period, inclusive. A Week
		/// starting on a Monday ends on the following Sunday. A Month starting on 31 January in a
		/// non-leap year ends on 27 February, because AddMonths clamps to 28 February before one
		/// day is subtracted. Any other dimension leaves Finish at default(DateTime).
		/// </summary>
		public TimePeriod(DateTime start, TimescaledPeriodDimensions dimension)
		{
			start = start.Date;
			Start = start;
			Dimension = dimension;

			switch (dimension)
			{
				case TimescaledPeriodDimensions.Day:
					Finish = start;
					break;

				case TimescaledPeriodDimensions.Month:
					Finish = start.AddMonths(1).AddDays(-1);
					break;

				case TimescaledPeriodDimensions.Week:
					Finish = start.AddDays(6);
					break;

				case TimescaledPeriodDimensions.Year:
					Finish = start.AddYears(1).AddDays(-1);
					break;
			}
		}

		public DateTime Start { get; set; }
		public DateTime Finish { get; set; }
		public TimescaledPeriodDimensions Dimension { get; set; }

		/// <summary>
		/// A null argument or one of another type ends in an exception, which is caught and returns
		/// false.
		/// </summary>
		public override bool Equals(object obj)
		{
			try
			{
				TimePeriod period = (TimePeriod)obj;

				return Start == period.Start
					&& Finish == period.Finish
					&& Dimension == period.Dimension;
			}
			catch
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Combines the same three members compared in Equals, so equal periods hash alike.
			return Start.GetHashCode() ^ Finish.GetHashCode() ^ Dimension.GetHashCode();
		}
	}

	public class GanttChartInfo
	{
		private List<TimePeriod> periods;

		public GanttChartInfo()
		{
			periods = new List<TimePeriod>();
		}
		
		public List<TimePeriod> Periods
		{
			get { return periods; }
		}
	}

	public class FieldAreaInfo
	{
		public FieldAreaInfo(string alias, MSProject.PjField nativeType)
		{
			Alias = alias;
			NativeType = nativeType;
		}
		
		public string Alias { get; set; }
		public MSProject.PjField NativeType { get; set; }
	}

	public class TSDAreaInfo
	{
		private List<TimePeriod> subPeriods;

		public TSDAreaInfo()
		{
			subPeriods = new List<TimePeriod>();
			// Default column titles are shown until the schema supplies others.
			ReportedDataTitle = "План";
			RequestedDataTitle = "Факт";
			ShowDeviation = false;
		}

		public string ReportedDataTitle { get; set; }
		public string RequestedDataTitle { get; set; }
		public ReportedTimescaledDataTypes ReportedDataType { get;set; }
		public RequestedTimescaledDataTypes? RequestedDataType { get; set; }
		public bool ShowDeviation { get; set; }
		public List<TimePeriod> SubPeriods { get { return subPeriods; } set { subPeriods = value; } }
		public TimescaledPeriodDimensions PeriodDimension { get; set; }
	}

	public abstract class TimescaledDataInfo
	{
		public enum TimescaledDataTypes { Reported, Requested }

		public TimePeriod Period { get; set; }
		public double? Value { get; set; }
		public TimescaledDataTypes Type { get; set; }

		/// <summary>
		/// Values are compared as nullable doubles: two nulls are equal, and null never equals a
		/// number. The Period comparison is reached only when Type and Value match.
		/// </summary>
		public override bool Equals(object obj)
		{
			try
			{
				TimescaledDataInfo data = (TimescaledDataInfo)obj;

				if (Type == data.Type && Value == data.Value)
					return Period.Equals(data.Period);
				else
					return false;
			}
			catch
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// A null Value contributes 0, matching the null handling in Equals.
			return Period.GetHashCode() ^ (Value == null ? 0 : Value.GetHashCode()) ^ Type.GetHashCode();
		}
	}

	public class ReportedDataInfo : TimescaledDataInfo
	{
		public ReportedDataInfo(TimePeriod period)
		{
			Type = TimescaledDataTypes.Reported;
			Period = period;
		}
	}

	public class RequestedDataInfo : TimescaledDataInfo
	{
		public RequestedDataInfo(TimePeriod period)
		{
			Type = TimescaledDataTypes.Requested;
			Period = period;
		}
	}

	/// <summary>
	/// Хранит сведения о получателе документа обмена данными.
	/// </summary>
	public abstract class DocRecipientInfo
	{
		public abstract string EmailAddress { get; }

		/// <summary>
		/// Characters that Windows forbids in file names are replaced with '-'. For example, "A/B:
		/// C" becomes "A-B- C".
		/// </summary>
		public virtual string GetFilenamePart()
		{
			return ToString().Replace('\\', '-')
				.Replace('/', '-')
				.Replace(':', '-')
				.Replace('*', '-')
				.Replace('?', '-')
				.Replace('"', '-')
				.Replace('<', '-')
				.Replace('>', '-')
				.Replace('|', '-')
				;
		}
	}

	/// <summary>
	/// Инфо о ресурсе-получателе.
	/// </summary>
	public class DocRecipientResource : DocRecipientInfo
	{
		MSProject.Resource recipient;

		public DocRecipientResource(MSProject.Resource resource)
		{
			recipient = resource;
		}

		public MSProject.Resource Recipient
		{
			get { return recipient; }
		}

		public override string EmailAddress
		{
			get { return recipient.EMailAddress; }
		}

		public override string ToString()
		{
			return recipient.Name;
		}

		/// <summary>
		/// Two resource recipients are equal when their project resources share the same Guid,
		/// whatever their names.
		/// </summary>
		public override bool Equals(object obj)
		{
			try
			{
				return recipient.Guid == ((DocRecipientResource)obj).recipient.Guid;
			}
			catch
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return recipient.Guid.GetHashCode();
		}
	}

	/// <summary>
	/// Инфо об ответственном за указанную схему.
	/// </summary>
	public class DocRecipientCurator : DocRecipientInfo
	{
		private object recipient;

		public DocRecipientCurator(string curatorEmail)
		{
			recipient = curatorEmail;
		}

		public object Recipient
		{
			get { return recipient; }
		}

		public override string EmailAddress
		{
			get { return recipient.ToString(); }
		}

		public override string ToString()
		{
			return recipient.ToString();
		}

		public override bool Equals(object obj)
		{
			try
			{
				// Addresses are compared ignoring letter case.
				return recipient.ToString().ToUpper() == ((DocRecipientCurator)obj).recipient.ToString().ToUpper();
			}
			catch
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return recipient.ToString().ToUpper().GetHashCode();
		}
	}

	/// <summary>
	/// Предоставляет доступ к данным о привязке ресурсов к задачам.
	/// </summary>
	public class NewAssignmentsInfo
	{
		public int Capacity { get; set; }

		public List<AssignmentInfo> Assignments
		{
			get { return assignments; }
		}

		private List<AssignmentInfo> assignments = new List<AssignmentInfo>();
	}

	/// <summary>
	/// Предоставляет доступ к данным о ресурсе.
	/// </summary>
	public class ResourceInfo
	{
		private List<FieldInfo> fields = new List<FieldInfo>();

		public ResourceInfo()
		{
		}

		/// <summary>
		/// The given fields are copied into the resource's own list; AddRange throws
		/// ArgumentNullException when fields is null.
		/// </summary>
		public ResourceInfo(int id, IEnumerable<FieldInfo> fields)
		{
			this.ID = id;
			this.fields.AddRange(fields);
		}

		public ResourceInfo(string name, int id, IEnumerable<FieldInfo> fields)
		{
			this.Name = name;
			this.ID = id;
			this.fields.AddRange(fields);
		}

		/// <summary>
		/// Возвращает или задает имя ресурса.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Возвращает или задает идентификатор ресурса.
		/// </summary>
		public int ID { get; set; }

		/// <summary>
		/// Возвращает коллекцию полей ресурса.
		/// </summary>
		public List<FieldInfo> Fields
		{
			get { return fields; }
		}
	}

	/// <summary>
	/// Предоставляет доступ к данным обмена по ресурсам.
	/// </summary>
	public class ResourceDataInfo
	{
		private List<ResourceInfo> resources;
		private List<FieldAreaInfo> fieldsArea;

		public ResourceDataInfo()
		{
			resources = new List<ResourceInfo>();
			fieldsArea = new List<FieldAreaInfo>();
		}

		/// <summary>
		/// Возвращает коллекцию полей описаний ресурсов.
		/// </summary>
		public List<ResourceInfo> Resources
		{
			get { return resources; }
		}

		/// <summary>
		/// Возвращает или задает объект для добавления новых ресурсов в проект.
		/// </summary>
		public NewResourcesInfo NewResources { get; set; }

		/// <summary>
		/// Возвращает или задает коллекцию полей области характеристик ресурсов.
		/// </summary>
		public List<FieldAreaInfo> FieldsArea
		{
			get { return fieldsArea; }
		}
	}

	/// <summary>
	/// Хранит данные о добавляемых в проект ресурсах.
	/// </summary>
	public class NewResourcesInfo
	{
		public int Capacity { get; set; }

		public List<ResourceInfo> Resources
		{
			get { return resources; }
		}

		private List<ResourceInfo> resources = new List<ResourceInfo>();
	}
}
