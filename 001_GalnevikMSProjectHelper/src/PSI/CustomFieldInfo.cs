/*
 * Describes one enterprise custom field read from Project Server and maps its server-side type
 * onto the desktop FieldDataTypeEnum that the field helpers use.
 */
using System;
using Microsoft.Office.Project.Server.Library;

namespace Galnevik.MSProjectHelper.PSI
{
	public class CustomFieldInfo : FieldInfo
	{
		public int Id { get; set; }
		public Guid Uid { get; set; }
		public CustomField.Type Type { get; set; }
		public Guid LookupTableUid { get; set; }

		public FieldDataTypeEnum ApplicationDataType
		{
			get
			{
				switch (Type)
				{
					case CustomField.Type.DATE:
						return FieldDataTypeEnum.Date;
					case CustomField.Type.COST:
						return FieldDataTypeEnum.Cost;
					case CustomField.Type.DURATION:
						return FieldDataTypeEnum.Duration;
					case CustomField.Type.FINISHDATE:
						return FieldDataTypeEnum.Finish;
					case CustomField.Type.FLAG:
						return FieldDataTypeEnum.Flag;
					case CustomField.Type.NUMBER:
						return FieldDataTypeEnum.Number;
					// Every type not listed above, text included, maps to Text.
					default:
						return FieldDataTypeEnum.Text;
				}
			}
		}

		/// <summary>
		/// Returns Name so the object reads as its field name wherever it is turned into text.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}
}
