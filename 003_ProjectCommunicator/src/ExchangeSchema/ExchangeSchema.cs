/*
 * Describes an XML-serializable export/import schema. ExchangeSchema is the root and holds a name,
 * a description, a reporter instruction and nested settings for task distribution, detalization,
 * fields, task filter, assignment data, new assignments and new resources. Project field ids are
 * stored as integers. FieldId writes them as plain numbers and, when reading, also accepts Project
 * field enum names. The abstract bases name their subclasses with XmlInclude, so the serializer
 * can write and read the concrete type. Typed Project field properties are marked XmlIgnore and
 * are mapped onto the stored integers.
 */
using System;

namespace ProjectCommunicator.ExchangeSchema
{
	[System.Xml.Serialization.XmlRoot(IsNullable = false)]
	public class ExchangeSchema
	{
		/// <summary>
		/// Chains to the parameterless constructor, so the description strings are empty rather
		/// than null.
		/// </summary>
		public ExchangeSchema(string name) : this()
		{
			Name = name;
		}

		/// <summary>
		/// Only the three strings get non-null defaults; the nested settings objects and Fields
		/// stay null until they are set or deserialized.
		/// </summary>
		public ExchangeSchema()
		{
			Name = String.Empty;
			Description = String.Empty;
			ReporterInstruction = String.Empty;
		}

		public string Name { get; set; }
		public string Description { get; set; }
		public string ReporterInstruction { get; set; }
		public TaskDistributionSettings TaskDistribution { get; set; }
		public TaskDetalizationSettings TaskDetalization { get; set; }
		public FieldSettings[] Fields { get; set; }
		public TaskFilterSettings TaskFilter { get; set; }
		public AssignmentsDataSettings AssignmentsData { get; set; }
		public NewAssignmentsSettings NewAssignments { get; set; }
		public NewResourcesSettings NewResources { get; set; }
		public bool AllowResFieldsImport { get; set; }

		public override string ToString()
		{
			string desc = String.Empty;

			if (Description.Length > 0)
			{
				const int limit = 128;
				// The check is strictly less-than, so a 128-character description also gets "...";
				// a 200-character one becomes Name + " (" + the first 128 characters + "...)"; an
				// empty one leaves just Name.
				if (Description.Length < limit)
					desc = Description;
				else
					desc = Description.Substring(0, limit) + "...";

				desc = " (" + desc + ")";
			}

			return Name + desc;
		}
	}

	/// <summary>
	/// Wraps an integer Project field id so it can control its own XML form; a new instance holds
	/// 0.
	/// </summary>
	public class FieldId : System.Xml.Serialization.IXmlSerializable
	{
		private int value;

		public FieldId()
		{
			this.value = 0;
		}
		public FieldId(int value)
		{
			this.value = value;
		}
		public static explicit operator FieldId(int value)
		{
			return new FieldId(value);
		}
		public static explicit operator int(FieldId id)
		{
			return id.value;
		}
		/// <summary>
		/// Only this typed overload compares by value; object.Equals and == are not overridden
		/// here, so they compare references.
		/// </summary>
		public bool Equals(FieldId other)
		{
			return value == other.value;
		}

		// стандартные методы для сериализации объекта информации о поле

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// Writes only the invariant-culture digits inside the element the serializer has
			// already opened, e.g. <Type>5</Type>.
			writer.WriteString(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		public void ReadXml(System.Xml.XmlReader reader)
		{
			reader.MoveToContent();
			// ReadXml must consume the whole element, start and end tags included, because the
			// serializer hands it the reader positioned at that element.
			reader.ReadStartElement(); // <Type>
			
			string strValue = reader.ReadString();
			// Tries a case-insensitive enum member name first. If neither parse succeeds, value
			// keeps what it had (0 for a new instance) and no exception escapes.
			try
			{
				// для совместимости с предыдущей версией: поддержка строковых констант
				value = (int)Enum.Parse(typeof(Microsoft.Office.Interop.MSProject.PjField), strValue, true);
			}
			catch
			{
				try
				{
					value = Int32.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch { }
			}

			reader.ReadEndElement(); // </Type>
		}
	}

	public class FieldSettings
	{
		public FieldSettings()
		{
			Id = new FieldId();
		}
		public FieldSettings(string alias, Microsoft.Office.Interop.MSProject.PjField type, bool readOnly, bool importSummary)
		{
			this.Alias = alias;
			// Stores the enum as its integer id through the explicit conversion.
			this.Id = (FieldId)(int)type;
			this.ReadOnly = readOnly;
			this.ImportSummary = importSummary;
		}

		/// <summary>
		/// Serialized under the element name "Type" through FieldId's own XML handling; the Type
		/// property below is not serialized and is derived from Id.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Type", Type = typeof(FieldId))]
		public FieldId Id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public Microsoft.Office.Interop.MSProject.PjField Type { get { return (Microsoft.Office.Interop.MSProject.PjField)(int)Id; } }
		public string Alias { get; set; }
		public bool ReadOnly { get; set; }
		public bool ImportSummary { get; set; }
	}

	public class TaskDistributionSettings
	{
		public TaskDistributionSettings()
		{
			// Only CuratorFieldId is serialized; CuratorField reads and writes through it, so this
			// default ends up as an integer.
			CuratorField = Microsoft.Office.Interop.MSProject.PjField.pjTaskResourceNames;
		}

		public TaskDistributionTypes Type { get; set; }
		public RecipientSettings[] DistributionList { get; set; }
		public int CuratorFieldId { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public Microsoft.Office.Interop.MSProject.PjField CuratorField
		{
			get { return (Microsoft.Office.Interop.MSProject.PjField)CuratorFieldId; }
			set { CuratorFieldId = (int)value; }
		}
	}

	public class RecipientSettings
	{
		/// <summary>
		/// XmlSerializer creates objects through the public parameterless constructor before it
		/// sets their properties.
		/// </summary>
		public RecipientSettings()
		{
		}

		public RecipientSettings(string name)
		{
			this.Name = name;
		}

		public string Name { get; set; }
	}

	public class TaskDetalizationSettings
	{
		public TaskDetalizationSettings()
		{
		}

		public TaskDetalizationSettings(int capacity)
		{
			Capacity = capacity;
		}

		public int Capacity { get; set; }
	}

	public class NewAssignmentsSettings
	{
		public NewAssignmentsSettings()
		{
		}

		public NewAssignmentsSettings(int capacity)
		{
			Capacity = capacity;
		}

		public int Capacity { get; set; }
	}

	public class NewResourcesSettings
	{
		public NewResourcesSettings()
		{
		}

		public NewResourcesSettings(int capacity)
		{
			Capacity = capacity;
		}

		public int Capacity { get; set; }
	}

	public class TimescaledDataSettings
	{
		public TimescaledPeriodDimensions Dimension { get; set; }
		public PeriodDuration Duration { get; set; }
		public AssnTSDSettings ResourceData { get; set; }

		public TimescaledDataSettings()
		{
		}
	}

	/// <summary>
	/// A PeriodDuration property can hold either subclass; EntireProjectDuration carries no data,
	/// so the type alone records the choice.
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(EntireProjectDuration))]
	[System.Xml.Serialization.XmlInclude(typeof(CustomDuration))]
	public abstract class PeriodDuration
	{
		protected PeriodDuration()
		{
		}
	}

	public class EntireProjectDuration : PeriodDuration
	{
		public EntireProjectDuration()
		{
		}
	}

	public class CustomDuration : PeriodDuration
	{
		public CustomDuration()
		{
		}

		/// <summary>
		/// Start and Finish are stored as given; their order is not checked here.
		/// </summary>
		public CustomDuration(DateTime start, DateTime finish)
		{
			this.Start = start;
			this.Finish = finish;
		}

		public DateTime Start { get; set; }
		public DateTime Finish { get; set; }
	}

	/// <summary>
	/// The concrete subclass records whether assignments are searched by resource names or by
	/// resource group names.
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(ResourceNamesCase))]
	[System.Xml.Serialization.XmlInclude(typeof(ResourceGroupsCase))]
	public abstract class AssignmentsSearchCase
	{
		protected AssignmentsSearchCase()
		{
		}
	}

	public class ResourceNamesCase : AssignmentsSearchCase
	{
		public ResourceNamesCase()
		{
		}

		public ResourceNamesCase(string[] names)
		{
			this.Names = names;
		}

		public string[] Names { get; set; }
	}

	public class ResourceGroupsCase : AssignmentsSearchCase
	{
		public ResourceGroupsCase()
		{
		}

		public ResourceGroupsCase(string[] groupNames)
		{
			GroupNames = groupNames;
		}

		public string[] GroupNames { get; set; }
	}

    public class AssnTSDSettings
	{
		public ReportedData ReportedData { get; set; }
		public RequestedData RequestedData { get; set; }
		public bool ShowDeviation { get; set; }

		public AssnTSDSettings()
		{
		}
	}

	/// <summary>
	/// AssnTSDSettings refers to the concrete ReportedData and RequestedData types, so this base
	/// needs no XmlInclude.
	/// </summary>
	public abstract class ResourceData
	{
		protected ResourceData()
		{
		}
	}

	public class ReportedData : ResourceData
	{
		public ReportedData()
		{
		}

		public ReportedData(ReportedTimescaledDataTypes type)
		{
			Type = type;
		}

		public ReportedTimescaledDataTypes Type { get; set; }
	}

	public class RequestedData : ResourceData
	{
		public RequestedData()
		{
		}

		public RequestedData(RequestedTimescaledDataTypes type)
		{
			Type = type;
		}

		public RequestedTimescaledDataTypes Type { get; set; }
	}

	public class TaskFilterSettings
	{
		public TaskFilterSettings()
		{
		}

		public TaskFilterSettings(string name)
		{
			this.Name = name;
		}

		public string Name { get; set; }
	}

	public class AssignmentsDataSettings
	{
		public TimescaledDataSettings TimescaledData { get; set; }
		public bool ShowFields { get; set; }
		public AssignmentsSearchCase SearchCondition { get; set; }

		public AssignmentsDataSettings()
		{
		}
	}

	public class InvalidSchemaSettingsException : Exception
	{
		public InvalidSchemaSettingsException()
		{
		}
	}
}
