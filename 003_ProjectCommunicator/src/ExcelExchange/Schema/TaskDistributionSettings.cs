/*
 * Says how tasks are spread among recipients: the distribution type, the recipient list, a
 * summary-hiding flag and a curator field that defaults to task Text1.
 */
using System;
using Microsoft.Office.Interop.MSProject;
using System.Xml.Serialization;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class TaskDistributionSettings
    {
        public TaskDistributionSettings()
        {
            CuratorField = PjField.pjTaskText1;
        }

        public TaskDistributionTypes Type { get; set; }

        public RecipientSettings[] DistributionList { get; set; }

        public bool HideSummary { get; set; }
        
        /// <summary>
        /// Only this integer is serialized. CuratorField is an XmlIgnore view that casts it to and
        /// from PjField, so any stored id survives a round trip.
        /// </summary>
        public int CuratorFieldId { get; set; }

        [XmlIgnore]
        public PjField CuratorField
        {
            get { return (PjField)CuratorFieldId; }
            set { CuratorFieldId = (int)value; }
        }

        
    }
}
