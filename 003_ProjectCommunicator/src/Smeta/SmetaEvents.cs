/*
 * Defines the trace events raised while importing an estimate. Each one pairs a TraceEventType, a
 * numeric ID and a composite format string whose placeholders are filled, in order, from the
 * arguments passed to TraceEvent. IDs are grouped by severity: 21xxx start, 22xxx creation info,
 * 23xxx warnings and 24xxx errors.
 */
using System.Diagnostics;

namespace ProjectCommunicator.Smeta
{
    internal static class SmetaEvents
    {
        // Service messages

        public static readonly EventGenerator SmetaStart = new EventGenerator(
            TraceEventType.Start, 21100, "Начало загрузки сметы: {0}");

        // Information messages

        public static readonly EventGenerator CreatingChapter = new EventGenerator(
            TraceEventType.Information, 22100, "Chapter:{0}");
        /// <summary>
        /// The importer passes the record's ToLogString text as the only argument to each creation
        /// event.
        /// </summary>
        public static readonly EventGenerator CreatingTask = new EventGenerator(
            TraceEventType.Information, 22200, "Task:{0}");
        public static readonly EventGenerator CreatingResource = new EventGenerator(
            TraceEventType.Information, 22300, "Resource:{0}");

        // Warning messages
        public static readonly EventGenerator WarningZeroRPV = new EventGenerator(
            TraceEventType.Warning, 23010, "Нулевая норма расхода ресурса '{0}' на задаче '{1}'");

        public static readonly EventGenerator WarningNegativeRPV = new EventGenerator(
            TraceEventType.Warning, 23020, "Отрицательная норма расхода ресурса '{0}' на задаче '{1}'");

        public static readonly EventGenerator WarningResExists = new EventGenerator(
            TraceEventType.Warning, 23030, "Ресурс '{0}' (код '{1}') уже назначен на позицию '{2}'");

        /// <summary>
        /// The importer's volume check raises the volume warnings with the task name, and a
        /// negative volume is then used as its absolute value.
        /// </summary>
        public static readonly EventGenerator WarningNegativeVolume = new EventGenerator(
            TraceEventType.Warning, 23040, "Отрицательный объем работ на задаче '{0}'");

        public static readonly EventGenerator WarningZeroVolume = new EventGenerator(
            TraceEventType.Warning, 23050, "Нулевой объем работ на задаче '{0}'");

        // Error messages
        public static readonly EventGenerator ErrorAssignment = new EventGenerator(
            TraceEventType.Error, 24010, 
            "Невозможно назначить ресурс '{0}' (ид.={1}) на задачу '{2}' (ид.={3}).\r\n{4}");

        /// <summary>
        /// Takes the unit count, the resource name and the task name, in that order.
        /// </summary>
        public static readonly EventGenerator ErrorAssignmentUnits = new EventGenerator(
            TraceEventType.Error, 24020, 
            "Невозможно назначить {0} единиц ресурса '{1}' на задачу '{2}'. " + 
            "Превышено предельное ограничение единиц. Необходимо ввести более крупные единицы измерения.");

        /// <summary>
        /// Passes any text through unchanged; the importer uses it for custom field errors.
        /// </summary>
        public static readonly EventGenerator ErrorGeneral = new EventGenerator(
            TraceEventType.Error, 24030, "{0}");
    }
}
