using System;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents a TimescaledData
    /// </summary>
    public abstract class TimescaledDataInfo
    {
        /// <summary>
        /// Gets or sets the period of the timescaled data
        /// </summary>
        public TimePeriod Period { get; set; }
                
        /// <summary>
        /// Gets or sets the value of the timescaled data
        /// </summary>
        public double? Value { get; set; }

        /// <summary>
        /// Gets or sets the type of the timescaled data
        /// </summary>
        public TimescaledDataTypes Type { get; set; }

        /// <summary>
        /// Tells whether a value is data sent to the recipient or data asked back from them.
        /// </summary>
        public enum TimescaledDataTypes
        {
            Reported,
            Requested
        }


        /// <summary>
        /// Values are compared as nullable doubles, so two nulls are equal. A null Period causes an
        /// exception, and that makes the comparison false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                TimescaledDataInfo tsd = (TimescaledDataInfo)obj;
                return (this.Type == tsd.Type && this.Value == tsd.Value && this.Period.Equals(tsd.Period));
            }
            catch
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A null Value adds nothing to the hash, which matches Equals treating two nulls as
            // equal.
            return (Period.GetHashCode() ^ ((Value == null) ? 0 : Value.GetHashCode()) ^ Type.GetHashCode());
        }
    }

    /// <summary>
    /// The subclasses only fix Type, so the Period has to be given when the object is built.
    /// </summary>
    public class ReportedDataInfo : TimescaledDataInfo
    {
        public ReportedDataInfo(TimePeriod period)
        {
            this.Type = TimescaledDataTypes.Reported;
            this.Period = period;
        }
    }

    public class RequestedDataInfo : TimescaledDataInfo
    {
        public RequestedDataInfo( TimePeriod period)
        {
            this.Type = TimescaledDataTypes.Requested;
            this.Period = period;
        }
    }
}
