/*
 * Describes the timescaled grid for assignment data: the period dimension, the period covered and
 * which resource data to show. The period is either the entire project or a CustomDuration with
 * explicit Start and Finish. XmlInclude on PeriodDuration lets either one be serialized.
 */
using System;
using System.Xml.Serialization;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class TimescaledDataSettings
    {
        public TimescaledPeriodDimensions Dimension { get; set; }
        public PeriodDuration Duration { get; set; }
        public AssnTSDSettings ResourceData { get; set; }

        public TimescaledDataSettings()
        {
        }
    }

    [XmlInclude(typeof(EntireProjectDuration))]
    [XmlInclude(typeof(CustomDuration))]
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
        /// Stores Start and Finish as given, without checking their order.
        /// </summary>
        public CustomDuration(DateTime start, DateTime finish)
            : base()
        {
            Start = start;
            Finish = finish;
        }

        public DateTime Start { get; set; }
        public DateTime Finish { get; set; }
    }
}
