using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Galnevik.SpreadsheetInterop
{
    /// <summary>
    /// Data structure representing an Excel spreadsheet workbook.
    /// </summary>
    public class Workbook
    {
        /// <summary>
        /// Creates a new workbook.
        /// </summary>
        /// <param name="worksheetName">If specified, automatically adds a worksheet of the specified name</param>
        /// <param name="sheetProtected">Whether to protect the spreadsheet</param>
        public Workbook(string worksheetName = "", bool sheetProtected = false)
        {
            this.worksheets = new WorksheetCollection();
            // Only the empty string skips creating a sheet; a null name reaches AddWorksheet and
            // then fails as a dictionary key.
            if (worksheetName != string.Empty)
            {
                // The sheet is added before the style, custom XML and property fields are
                // assigned, so the Worksheet constructor must not read those members of the
                // workbook.
                this.AddWorksheet(worksheetName, sheetProtected);
            }
            this.styles = new Dictionary<string, CellStyle>();
            this.customXmlDocs = new List<XmlDocument>();
            this.coreProperties = new CoreProperties();
        }

        private WorksheetCollection worksheets;
        private Dictionary<string, CellStyle> styles;
        private List<XmlDocument> customXmlDocs;
        private CoreProperties coreProperties;

        /// <summary>
        /// The list of worksheets in the workbook.
        /// </summary>
        public WorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        /// <summary>
        /// Gets the worksheet at the top of the ordered worksheet set
        /// </summary>
        public Worksheet SingleWorksheet
        {
            // Returns null when the workbook has no sheets.
            get { return worksheets.First(); }
        }

        /// <summary>
        /// The list of cell styles used in the workbook (indexed by StyleID)
        /// </summary>
        public Dictionary<string, CellStyle> Styles
        {
            // The dictionary is returned directly, so callers that add entries bypass the
            // duplicate check in AddStyle and get the dictionary's own exception.
            get { return styles; }
        }

        /// <summary>
        /// The list of XML documents serialized to the custom XML
        /// data part in the workbook.
        /// </summary>
        public List<XmlDocument> CustomXmlDocs
        {
            get { return customXmlDocs; }
        }

        /// <summary>
        /// The spreadsheet's core properties (for "File > Properties" in Excel).
        /// </summary>
        public CoreProperties CoreProperties
        {
            get { return coreProperties; }
        }

        /// <summary>
        /// Adds a new style to the workbook.
        /// </summary>
        /// <param name="styleId">The ID of the style being added</param>
        /// <param name="style">The style to be added</param>
        /// <exception cref="ArgumentException">If the specified style ID already exists</exception>
        public void AddStyle(string styleId, CellStyle style)
        {
            // Style IDs are case-sensitive because the dictionary uses the default comparer, so
            // "Bold" and "bold" are two separate styles.
            if (styles.ContainsKey(styleId))
            {
                throw new ArgumentException("Style ID \"" + styleId + "\" already exists", "styleId");
            }
            styles.Add(styleId, style);
        }

        /// <summary>
        /// Adds a new worksheet to the workbook.
        /// </summary>
        /// <param name="name">The worksheet's name</param>
        /// <param name="isProtected">If whether to protect the worksheet</param>
        /// <exception cref="ArgumentException">
        /// If a worksheet with the same name already exists.
        /// </exception>
        public Worksheet AddWorksheet(string name, bool isProtected = false)
        {
            // The sheet keeps a reference to this workbook before it is added; if the name is a
            // duplicate, Add throws and the sheet is discarded.
            var newSheet = new Worksheet(this, name, isProtected);
            worksheets.Add(newSheet);
            return newSheet;
        }
    }

    /// <summary>
    /// Data structure of an collection of Excel worksheets, which preserves the order that the worksheets were read/created in.
    /// </summary>
    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        /// <summary>
        /// Creates a new worksheet collection.
        /// </summary>
        public WorksheetCollection()
        {
            worksheets = new Dictionary<string, Worksheet>();
        }

        /// <summary>
        /// Names are case-sensitive keys. Enumeration and First rely on Dictionary.Values giving
        /// insertion order, which holds only while no sheet is removed, and the class never removes
        /// one.
        /// </summary>
        private Dictionary<string, Worksheet> worksheets;

        /// <summary>
        /// Gets the worksheet with the specified name
        /// </summary>
        /// <param name="key">Name of the worksheet</param>
        /// <returns>The specified worksheet; Null if the worksheet does not exist</returns>
        public Worksheet this[string key]
        {
            get
            {
                // A missing name returns null instead of throwing.
                return worksheets.ContainsKey(key) ? worksheets[key] : null;
            }
        }

        /// <summary>
        /// Adds a worksheet to the collection
        /// </summary>
        public void Add(Worksheet ws)
        {
            // A duplicate name is rejected before the dictionary would throw, which gives a
            // clearer message.
            if (worksheets.ContainsKey(ws.Name))
            {
                throw new ArgumentException("Worksheet with the same name was already added");
            }
            worksheets.Add(ws.Name, ws);
        }

        /// <summary>
        /// Gets the worksheet at the top of ordered set.
        /// </summary>
        /// <returns>
        /// First Worksheet in ordered set
        /// </returns>
        public Worksheet First()
        {
            if (worksheets.Count > 0)
            {
                // The loop is there only to take the first value in enumeration order and return
                // it.
                foreach (Worksheet ws in worksheets.Values)
                {
                    return ws;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the WorksheetCollection
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the WorksheetCollection
        /// </summary>
        public IEnumerator<Worksheet> GetEnumerator()
        {
            return worksheets.Values.GetEnumerator();
        }
    }

    /// <summary>
    /// Stores metadata and other properties about the spreadsheet.
    /// </summary>
    public class CoreProperties
    {
        public DateTime? Modified { get; set; }
        public string ContentStatus { get; set; }
    }
}
