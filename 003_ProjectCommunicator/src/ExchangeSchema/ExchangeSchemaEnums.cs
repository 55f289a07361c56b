using Microsoft.Office.Interop.MSProject;
using System.Xml.Serialization;
using ProjectCommunicator.Core;
using ProjectCommunicator.Licensing;
using ProjectCommunicator.Resources;

namespace ProjectCommunicator.ExchangeSchema
{
    /// <summary>
    /// Части единовременных данных, которые передаются
    /// неисполнителю
    /// </summary>
    public enum TaskDistributionTypes
    {
        /// <summary>
        /// The XmlEnum names are the values stored in saved schemas; renaming them breaks reading
        /// existing files.
        /// </summary>
        [XmlEnum("workResource")]
        WorkResource,
        [XmlEnum("curator")]
        Curator
    }

	/// <summary>
	/// Типы повременных данных назначений в форме обмена, которые показывают трудозатраты
	/// </summary>
	public enum ReportedTimescaledDataTypes
	{
		/// <summary>
		/// Фактическая трудоемкость
		/// </summary>
		[XmlEnum(Name = BridgeTaskFieldNames.ActualWorkUID)]
		Work = 8,
		
		/// <summary>
		/// Плановая трудоемкость
		/// </summary>
		[XmlEnum(Name = BridgeTaskFieldNames.BaselineWorkUID)]
		BaselineWork = 16,

		/// <summary>
		/// The numeric values are explicit and not contiguous; keep them when adding members, since
		/// the serialized form and other code may rely on them.
		/// </summary>
		[XmlEnum(Name = "Fact")]
		Cost = 26,

		[XmlEnum(Name = "Planned")]
		BaselineCost = 32
	}

	/// <summary>
	/// Work and ActualWork are serialized as the remaining-work and actual-work field names, not as
	/// their member names.
	/// </summary>
	public enum RequestedTimescaledDataTypes
	{
		/// <summary>
		/// Трудоемкость
		/// </summary>
		[XmlEnum(Name = BridgeTaskFieldNames.RemainingWorkUID)]
		Work = 8,

		/// <summary>
		/// Фактическая трудоемкость
		/// </summary>
		[XmlEnum(Name = BridgeTaskFieldNames.ActualWorkUID)]
		ActualWork = 10
	}

	/// <summary>
	/// Разрезы, используемые для повременных данных.
	/// Порядок элементов обязательно должен соответствовать порядку
	/// периодов разреза в проекте, поскольку при сохранении схемы обмена
	/// отбор периодов (TimescaledDataSettings.PeriodIndexes) идет по индексу,
	/// начиная с самого первого периода.
	/// </summary>
	public enum TimescaledPeriodDimensions
	{
		/// <summary>
		/// The numeric values follow the period order in the project; the order must not change,
		/// because saved PeriodIndexes are looked up by position.
		/// </summary>
		[XmlEnum("CalendarYears")]
		Year = 0,

		[XmlEnum("CalendarMonths")]
		Month = 2,

		[XmlEnum("CalendarWeeks")]
		Week = 3,

		[XmlEnum("CalendarDays")]
		Day = 4
	}
}
