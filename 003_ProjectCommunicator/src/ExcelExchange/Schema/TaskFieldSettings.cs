/*
 * Describes the project fields placed in an exchange document, each with an alias, a read-only
 * flag and a summary import flag. The field is held as a FieldId, an integer wrapper with its own
 * XML handling. FieldSettings writes it under a Type element and exposes it as PjField through a
 * read-only property.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Office.Interop.MSProject;
using System.Xml.Schema;
using System.Xml;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class FieldId : IXmlSerializable
    {
        int value;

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


        public bool Equals(FieldId other)
        {
            return this.value == other.value;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }


        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes only the integer, as invariant-culture text; XmlSerializer adds the
            // surrounding Type element.
            writer.WriteString(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Consumes the element's start tag, text and end tag, which leaves the reader
            // positioned after the element.
            reader.ReadStartElement();
            string val = reader.ReadString();
            try
            {
                // Accepts a PjField name, matched case-insensitively, or a number. Text that
                // Enum.Parse rejects is tried as an invariant integer. If that also fails, the
                // value stays as it was, which is 0 for a new instance.
                this.value = (int)((PjField)Enum.Parse(typeof(PjField), val, true));
            }
            catch
            {
                try
                {
                    this.value = Int32.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                }
            }

            reader.ReadEndElement();
        }

        #endregion
    }

    public class FieldSettings
    {
        public FieldSettings()
        {
            Id = new FieldId();
        }

        public FieldSettings(string alias, PjField type, bool readOnly, bool importSummary)
        {
            Alias = alias;
            Id = (FieldId)(int)type;
            ReadOnly = readOnly;
            ImportSummary = importSummary;
        }

        [XmlElement(ElementName = "Type", Type = typeof(FieldId))]
        public FieldId Id { get; set; }

        [XmlIgnore]
        public PjField Type
        {
            get { return (PjField)(int)Id; }
        }
        public string Alias { get; set; }
        public bool ReadOnly { get; set; }
        public bool ImportSummary { get; set; }
    }
}
