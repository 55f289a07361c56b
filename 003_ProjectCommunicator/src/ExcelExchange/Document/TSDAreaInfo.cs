using System.Collections.Generic;

using ProjectCommunicator.ExcelExchange.Schema;

namespace ProjectCommunicator.ExcelExchange.Document
{
    /// <summary>
    /// Represents resource assignment timescaled data settings, data area metadata
    /// </summary>
    public class TSDAreaInfo
    {
        private List<TimePeriod> subPeriods;

         /// <summary>
        /// Initializes a new instance of the <c>TSDAreaInfo</c>
        /// </summary>
        public TSDAreaInfo()
        {
            this.subPeriods = new List<TimePeriod>();
            // These default titles are used when a document does not supply its own.
            this.ReportedDataTitle = TxtExcel.SSWriter_Plan;
            this.RequestedDataTitle = TxtExcel.SSWriter_Actual;
            this.ShowDeviation = false;
        }

        /// <summary>
        /// Gets or sets title of the reported data column
        /// </summary>
        public string ReportedDataTitle { get; set; }

        /// <summary>
        /// Gets or sets title of the requested data column
        /// </summary>
        public string RequestedDataTitle { get; set; }

        /// <summary>
        /// Gets or sets the type of the ReportedData, null -- means that entire
        /// reported data timescaled area is absent in the document
        /// </summary>
        public ReportedTimescaledDataTypes? ReportedDataType { get; set; }

        /// <summary>
        /// Gets or sets the type of the RequestedData, null -- means that entire
        /// requested data timescaled area is absent in the document 
        /// </summary>
        public RequestedTimescaledDataTypes? RequestedDataType { get; set; }

        /// <summary>
        /// Gets or sets Show Deviation of the timescaled data
        /// </summary>
        public bool ShowDeviation { get; set; }

        /// <summary>
        /// Gets a collection of subPeriods of current <c>TSDAreaInfo</c>
        /// TimePeriono in the context of this appliction is base unit to 
        /// display the timescaled data area
        /// </summary>
        public List<TimePeriod> SubPeriods
        {
            // The setter lets callers swap the whole list, including for null, so readers should
            // not assume the list is never null.
            get { return this.subPeriods; }
            set { this.subPeriods = value; }
        }

        /// <summary>
        /// Gets or sets the dimension of the periods
        /// </summary>
        public TimescaledPeriodDimensions PeriodDimension { get; set; }
    }
}
