/*
 * Holds identifying metadata for an exchange document: a Guid, an optional modification time and a
 * content status, all freely settable. ToXml builds a new XML document whose DocumentProperties
 * root carries just one DocumentGuid child.
 */
using System;
using System.Xml;

namespace ProjectCommunicator.ExcelExchange.Document {
    public class DocumentProperties {
        System.Guid documentGuid;
        DateTime? modified;
        string contentStatus;

        public DocumentProperties() {
            // Each instance starts with a fresh Guid, so separately created instances get distinct
            // identifiers unless the setter assigns one.
            this.documentGuid = Guid.NewGuid();
        }

        #region Public properties

        public Guid DocumentGuid {
            get { return this.documentGuid; }
            set { this.documentGuid = value; }
        }


        public DateTime? Modified {
            get { return this.modified; }
            set { this.modified = value; }
        }


        public string ContentStatus {
            get { return this.contentStatus; }
            set { this.contentStatus = value; }
        }

#endregion



        public XmlDocument ToXml() {
            var document = new XmlDocument();
            XmlElement root = document.CreateElement("DocumentProperties");
            document.AppendChild(root);


            XmlElement guidNode = document.CreateElement("DocumentGuid");
            // Guid.ToString() gives the default hyphenated 32-digit form.
            guidNode.InnerText = this.DocumentGuid.ToString();
            root.AppendChild(guidNode);

            
            return document;
        }
    }
}
