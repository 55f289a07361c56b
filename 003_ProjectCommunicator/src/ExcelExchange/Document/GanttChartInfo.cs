using System;
using System.Collections.Generic;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// TimePeriod periods class, describes a time period to represent 
    /// timescaling area in the gantt chart
    /// </summary>
    public class TimePeriod
    {
        /// <summary>
        /// Crates a specific instance of TimePeriod,
        /// indended to be placed in the gantt chart
        /// </summary>
        /// <param name="start">Start of the period</param>
        /// <param name="dimension">Dimension of the period</param>
        public TimePeriod(DateTime start, Schema.TimescaledPeriodDimensions dimension)
        {
            // The time part is dropped, so two periods built from the same day compare equal.
            start = start.Date; //Excel has time at the end of the day
            this.Start = start;
            this.Dimension = dimension;

            // Finish is inclusive. For example, a Month starting on Jan 1 ends on Jan 31, and a
            // Week starting on Jan 1 ends on Jan 7.
            switch (dimension)
            {
                case Schema.TimescaledPeriodDimensions.Day:
                    this.Finish = start;
                    break;
                case Schema.TimescaledPeriodDimensions.Month:
                    this.Finish = start.AddMonths(1).AddDays(-1);
                    break;
                case Schema.TimescaledPeriodDimensions.Week:
                    this.Finish = start.AddDays(6);
                    break;
                case Schema.TimescaledPeriodDimensions.Year:
                    this.Finish = start.AddYears(1).AddDays(-1);
                    break;
            }
        }

        /// <summary>
        /// Gets or sets start time of the period
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// Gets or sets finish time of the period
        /// </summary>
        public DateTime Finish { get; set; }

        /// <summary>
        /// Gets or sets Dymension of the period
        /// </summary>
        public Schema.TimescaledPeriodDimensions Dimension { get; set; }

        /// <summary>
        /// Any object that is not a TimePeriod, null included, compares unequal. The cast exception
        /// is swallowed for this.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                TimePeriod p = (TimePeriod)obj;
                return (this.Start == p.Start && this.Finish == p.Finish && this.Dimension == p.Dimension);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Built from the same three members that Equals compares, so equal periods hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Start.GetHashCode() ^ Finish.GetHashCode() ^ Dimension.GetHashCode();
        }
    }

    /// <summary>
    /// Gantt Chart Settings, describes time scle settings have been exported
    /// previously, used to export timescaled data
    /// </summary>
    public class GanttChartInfo
    {
        List<TimePeriod> periods;

        /// <summary>
        /// The periods list always exists, so an empty chart has an empty list instead of null.
        /// </summary>
        public GanttChartInfo()
        {
            this.periods = new List<TimePeriod>();
        }

        public List<TimePeriod> Periods
        {
            get { return this.periods; }
        }
    }
}
