using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Galnevik.SpreadsheetInterop
{
    /// <summary>
    /// Data structure representing a worksheet.
    /// </summary>
    public class Worksheet
    {
        public Worksheet(Workbook wb, string name, bool isProtected = false)
        {
            this.Workbook = wb;
            this.Name = name;
            this.IsProtected = isProtected;
            this.NamedRanges = new NamedRangeCollection();

            this.Columns = new WorksheetColumns();
            this.Rows = new WorksheetRows();
            this.Cells = new WorksheetCells(this);
            this.DataValidations = new List<DataValidation>();
            this.AutoFilterReference = null;
        }

        /// <summary>
        /// The worksheet's name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Whether to protect the worksheet
        /// </summary>
        public bool IsProtected { get; private set; }

        /// <summary>
        /// The row number of the first visible row, used in conjunction
        /// with PaneLeft. If neither value is set, the view will default to the
        /// top left cell in the sheet.
        /// </summary>
        public uint? PaneTop { get; set; }

        /// <summary>
        /// The column number of the first visible column, used in
        /// conjunction with PaneTop. If neither value is set, the view will
        /// default to the top left cell in the sheet.
        /// </summary>
        public uint? PaneLeft { get; set; }

        /// <summary>
        /// The workbook that this worksheet belongs to.
        /// </summary>
        public Workbook Workbook { get; private set; }

        /// <summary>
        /// Access to the worksheet's columns.
        /// </summary>
        public WorksheetColumns Columns { get; private set; }

        /// <summary>
        /// Access to the worksheet's rows.
        /// </summary>
        public WorksheetRows Rows { get; private set; }

        /// <summary>
        /// Access to the worksheet's cells.
        /// </summary>
        public WorksheetCells Cells { get; private set; }

        /// <summary>
        /// The worksheet's named ranges.
        /// </summary>
        public NamedRangeCollection NamedRanges { get; private set; }

        /// <summary>
        /// The datavalidations in the worksheet.
        /// </summary>
        public List<DataValidation> DataValidations { get; private set; }

        /// <summary>
        /// The autofilter reference, used to add an autofilter to a worksheet
        /// </summary>
        public CellRange AutoFilterReference { get; set; }

        /// <summary>
        /// Sets the width of the specified column.
        /// </summary>
        /// <param name="colNum">Number of the column, from 1 to 16384</param>
        /// <param name="width">Width</param>
        public void SetColumnWidth(uint colNum, decimal width)
        {
            // The key is the single span [colNum, colNum]. A column also covered by a wider span
            // registered under another min key is a separate entry, and both are enumerated.
            Columns[colNum, colNum].Width = (double)width;
        }

        /// <summary>
        /// Sets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="value">
        /// The value to set the cell to. The data type of this argument should match the type of the
        /// content being set
        /// </param>
        public void SetCellValue(uint rowNum, uint colNum, CellData value)
        {
            Cells.SetCellValue(rowNum, colNum, value);
        }

        /// <summary>
        /// Sets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="value">The value to set the cell to</param>
        /// <param name="shared">
        /// Whether string should be written to the shared strings part.
        /// </param>
        public void SetCellValue(uint rowNum, uint colNum, string value, bool shared = true)
        {
            var cellData = new CellDataString(value, shared);
            Cells.SetCellValue(rowNum, colNum, cellData);
        }

        /// <summary>
        /// Sets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="value">The value to set the cell to</param>
        public void SetCellValue(uint rowNum, uint colNum, double value)
        {
            var cellData = new CellDataNumeric(value);
            Cells.SetCellValue(rowNum, colNum, cellData);
        }

        /// <summary>
        /// Sets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="value">The value to set the cell to</param>
        public void SetCellValue(uint rowNum, uint colNum, DateTime value)
        {
            var cellData = new CellDataDate(value);
            Cells.SetCellValue(rowNum, colNum, cellData);
        }

        /// <summary>
        /// Sets the formula of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="formula">
        /// The formula to set the cell to, without the leading "="
        /// </param>
        public void SetCellFormula(uint rowNum, uint colNum, string formula, CellDataFormula.FormulaTypes type = CellDataFormula.FormulaTypes.Normal)
        {
            var cellData = new CellDataFormula(formula, type);
            Cells.SetCellValue(rowNum, colNum, cellData);
        }

        /// <summary>
        /// Sets the cell style of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="styleId">The ID of the style to apply</param>
        public void SetCellStyle(uint rowNum, uint colNum, string styleId)
        {
            Cells.SetCellStyle(rowNum, colNum, styleId);
        }

        /// <summary>
        /// Adds the specified border to the specified cell
        /// </summary>
        public void AddCellBorder(uint rowNum, uint colNum, CellStyle.Borders border)
        {
            Cells.AddCellBorder(rowNum, colNum, border);
        }

        /// <summary>
        /// Formats the specified cell in italic.
        /// </summary>
        public void MakeCellItalic(uint rowNum, uint colNum)
        {
            Cells.MakeCellItalic(rowNum, colNum);
        }

        /// <summary>
        /// Formats the specified cell in bold.
        /// </summary>
        public void MakeCellBold(uint rowNum, uint colNum)
        {
            Cells.MakeCellBold(rowNum, colNum);
        }

        /// <summary>
        /// Gets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to get</param>
        /// <param name="colNum">The column of the cell to get</param>
        /// <returns>
        /// The value of the specified cell. The data type of this object should match the type of the content it holds.
        /// </returns>
        public CellData GetCellValue(uint rowNum, uint colNum)
        {
            return Cells.GetCellValue(rowNum, colNum);
        }

        /// <summary>
        /// Gets the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to get</param>
        /// <param name="colNum">The column of the cell to get</param>
        /// <returns>The specified cell, or null if the cell does not exist</returns>
        public Cell GetCell(uint rowNum, uint colNum)
        {
            return Cells.GetCell(rowNum, colNum);
        }

        /// <summary>
        /// Adds a new range
        /// </summary>
        /// <param name="name">The name of the range being added</param>
        /// <param name="rowNum1">The starting row of the range</param>
        /// <param name="colNum1">The starting column of the range</param>
        /// <param name="rowNum2">The ending row of the range</param>
        /// <param name="colNum2">The ending column of the range</param>
        /// <returns>By-reference reference to the new range</returns>
        public NamedRange AddNamedRange(string name, uint rowNum1, uint colNum1, uint rowNum2 = 0, uint colNum2 = 0)
        {
            NamedRange namedRange;
            // Adding to an existing name appends another area to that range instead of replacing
            // it. The end row and column default to 0, and NamedRange decides what 0 means.
            if (NamedRanges.Contains(name))
            {
                namedRange = NamedRanges[name];
                namedRange.AddPart(rowNum1, colNum1, rowNum2, colNum2);
            }
            else
            {
                namedRange = new NamedRange(this, name, rowNum1, colNum1, rowNum2, colNum2);
                NamedRanges.Add(namedRange);
            }
            return namedRange;
        }

        /// <summary>
        /// Adds a new range
        /// </summary>
        /// <param name="name">The name of the range being added</param>
        /// <param name="formula">The formula of the range</param>
        /// <returns>By-reference reference to the new range</returns>
        public NamedRange AddNamedRange(string name, string formula)
        {
            NamedRange namedRange;
            // Unlike the overload that takes coordinates, this one overwrites the formula of an
            // existing range.
            if (NamedRanges.Contains(name))
            {
                namedRange = NamedRanges[name];
                namedRange.Formula = formula;
            }
            else
            {
                namedRange = new NamedRange(this, name, formula);
                NamedRanges.Add(namedRange);
            }
            return namedRange;
        }
    }

    /// <summary>
    /// The columns of a worksheet.
    /// </summary>
    public class WorksheetColumns : IEnumerable<Column>
    {
        /// <summary>
        /// Entries are keyed first by Min and then by Max, so each (min, max) pair maps to exactly
        /// one Column and overlapping spans can exist together.
        /// </summary>
        private Dictionary<uint, Dictionary<uint, Column>> columns = new Dictionary<uint, Dictionary<uint, Column>>();

        public int Count
        {
            get
            {
                // This counts distinct Min values, not Column objects; two spans that share a Min
                // count as one.
                return this.columns.Count;
            }
        }

        /// <summary>
        /// Gets the column with the specified minimum and maximum column numbers
        /// </summary>
        public Column this[uint min, uint max]
        {
            // The getter creates the column on first access, so even a read adds a Column with the
            // default width of 10 that will be enumerated later.
            get
            {
                if (!this.columns.ContainsKey(min))
                {
                    this.columns.Add(min, new Dictionary<uint, Column>());
                }

                var subcols = this.columns[min];

                if (!subcols.ContainsKey(max))
                {
                    subcols.Add(max, new Column(min, max));
                }

                return subcols[max];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<Column> GetEnumerator()
        {
            // A snapshot list is built so that creating columns through the indexer during
            // enumeration does not invalidate the iterator. Its order follows dictionary
            // insertion, not column number.
            List<Column> colList = new List<Column>();

            foreach (var col in columns)
            {
                foreach (var subcol in col.Value)
                {
                    colList.Add(subcol.Value);
                }
            }

            return colList.GetEnumerator();
        }
    }


    public class Column
    {
        private uint min;
        private uint max;

        public Column(uint min, uint max)
        {
            this.min = min;
            this.max = max;
            // The default width is 10 characters, as documented on Width.
            this.Width = 10;
        }

        /// <summary>
        /// The first column spanned by this Column object.
        /// </summary>
        public uint Min
        {
            get { return this.min; }
        }

        /// <summary>
        /// The last column spanned by this Column object.
        /// </summary>
        public uint Max
        {
            get { return this.max; }
        }

        /// <summary>
        /// The width of this column, in number of standard-size characters.
        /// </summary>
        public double Width { get; set; }

        public Byte OutlineLevel { get; set; }

        /// <summary>
        /// The visibility of this column.
        /// </summary>
        public bool Hidden { get; set; }
    }

    /// <summary>
    /// The rows of a worksheet.
    /// </summary>
    public class WorksheetRows
    {
        /// <summary>
        /// Gets the row with the specified row number
        /// </summary>
        public Row this[uint rowNum]
        {
            // Like the column indexer, reading a row number that was never used creates and stores
            // a new Row.
            get
            {
                if (rows.ContainsKey(rowNum))
                {
                    return rows[rowNum];
                }
                else
                {
                    var row = new Row(rowNum);
                    rows.Add(rowNum, row);
                    return row;
                }
            }
        }

        private Dictionary<uint, Row> rows = new Dictionary<uint, Row>();
    }

    public class Row
    {
        private uint index;

        public Row(uint index)
        {
            this.index = index;
        }

        /// <summary>
        /// The index of this row.
        /// </summary>
        public uint Index
        {
            get { return this.index; }
        }

        public Byte OutlineLevel { get; set; }

        /// <summary>
        /// The visibility of this row.
        /// </summary>
        public bool Hidden { get; set; }
    }

    /// <summary>
    /// Contains data to create Data Validation
    /// </summary>
    /// <remarks>
    /// Currently only supports list dataValidation.
    /// </remarks>
    public class DataValidation
    {
        public const string ListType = "List";

        private IEnumerable<CellRange> cellRanges;

        public DataValidation(IEnumerable<CellRange> cellRanges)
        {
            // The sequence is stored as given without copying, so later changes to the caller's
            // collection show through CellRanges.
            this.cellRanges = cellRanges;
        }

        public string Type
        {
            // Type is always "List"; no other validation type can be expressed.
            get { return DataValidation.ListType; }
        }

        /// <summary>
        /// The cell ranges to apply this data validation to.
        /// </summary>
        public IEnumerable<CellRange> CellRanges
        {
            get { return this.cellRanges; }
        }

        /// <summary>
        /// Whether to allow blank cells or not
        /// </summary>
        public bool AllowBlank { get; set; }
        /// <summary>
        /// Show error message when entry is invalid
        /// </summary>
        public bool ShowErrorMessage { get; set; }
        public string Formula1 { get; set; }
        public string Formula2 { get; set; }
    }

    /// <summary>
    /// Wrapper class that handles table internals and provides an
    /// interface similar to a two-dimensional array.
    /// </summary>
    public class WorksheetCells : System.Collections.IEnumerable
    {
        public sealed class CellEnumerator : System.Collections.IEnumerator
        {
            private System.Collections.Generic.IEnumerator<System.Data.DataRow> cellTableEnumerator;

            public CellEnumerator(IEnumerator<DataRow> cellTableEnumerator)
            {
                this.cellTableEnumerator = cellTableEnumerator;
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    var cellRow = cellTableEnumerator.Current;
                    // A new Cell wrapper is built on each read of Current, but the CellContent it
                    // holds is the same object stored in the table.
                    return new Cell(
                                 cellRow.Field<uint>("Row"),
                                 cellRow.Field<uint>("Col"),
                                 cellRow.Field<CellContent>("Content")
                                 );
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                return this.cellTableEnumerator.MoveNext();
            }

            void System.Collections.IEnumerator.Reset()
            {
                this.cellTableEnumerator.Reset();
            }
        }




        public WorksheetCells(Worksheet ws)
        {
            worksheet = ws;
            cellTable = new System.Data.DataTable();
            // The composite primary key on (Row, Col) allows Rows.Find lookups and makes a second
            // row for the same cell impossible.
            cellTable.PrimaryKey = new System.Data.DataColumn[] {
            cellTable.Columns.Add(COL_ROWNUM, typeof(uint)),
            cellTable.Columns.Add(COL_COLNUM, typeof(uint))
        };
            // The column holds CellContent references, so changes made to the returned object take
            // effect without writing the row back.
            contentCol = cellTable.Columns.Add(COL_CONTENT, typeof(CellContent));
        }

        private Worksheet worksheet;
        private System.Data.DataTable cellTable;
        private System.Data.DataColumn contentCol;

        // Column names in the data table
        const string COL_ROWNUM = "Row";
        const string COL_COLNUM = "Col";
        const string COL_CONTENT = "Content";

        /// <summary>
        /// Sets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="value">The value to set the cell to</param>
        public void SetCellValue(uint rowNum, uint colNum, CellData value)
        {
            var cell = getContent(rowNum, colNum);
            cell.Value = value;
        }

        /// <summary>
        /// Sets the cell style of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to set</param>
        /// <param name="colNum">The column of the cell to set</param>
        /// <param name="styleId">The ID of the style to apply</param>
        public void SetCellStyle(uint rowNum, uint colNum, string styleId)
        {
            CellContent cell = this.getContent(rowNum, colNum);
            cell.StyleId = styleId;
        }

        /// <summary>
        /// Applies the specified border to the specified cell.
        /// </summary>
        public void AddCellBorder(uint rowNum, uint colNum, CellStyle.Borders border)
        {
            // None is a no-op; it never removes a border that is already there.
            if (border == CellStyle.Borders.None)
            {
                return;
            }
            var cell = getContent(rowNum, colNum);
            CellStyle newStyle;
            var styles = worksheet.Workbook.Styles;
            // An empty StyleId means the cell has no style yet, so a fresh style is created and
            // nothing is cloned.
            if (cell.StyleId == string.Empty)
            {
                newStyle = new CellStyle();
                newStyle.Border = border;
            }
            else if (!styles.ContainsKey(cell.StyleId))
            {
                // A StyleId that is not registered in the workbook is an error, because a derived
                // style cannot be built from it.
                throw new NoStyleException(cell.StyleId);
            }
            else
            {
                CellStyle cStyle = styles[cell.StyleId];
                // If the style already has this border, the cell is left as it is.
                if (cStyle.Border != border)
                {
                    newStyle = cStyle.Clone();
                    newStyle.Border = border;
                }
                else
                {
                    return;
                }
            }

            // Each border adds its own suffix, e.g. "_Dashed" or "_TopSolidWhite", so the derived
            // style never takes the ID of the style it was cloned from.
            var newStyleId = cell.StyleId;
            if (border == CellStyle.Borders.DashedGray)
            {
                newStyleId += "_Dashed";
            }
            else
            {
                newStyleId += "_" + border;
            }
            // If the derived ID already exists, the existing style is reused and newStyle is
            // dropped. For example, "Header" with DashedGray becomes "Header_Dashed" and is shared
            // by every cell that started from "Header".
            if (!styles.ContainsKey(newStyleId))
            {
                styles.Add(newStyleId, newStyle);
            }
            cell.StyleId = newStyleId;
        }

        /// <summary>
        /// Formats the specified cell in italic.
        /// </summary>
        public void MakeCellItalic(uint rowNum, uint colNum)
        {
            var cell = getContent(rowNum, colNum);
            CellStyle newStyle;
            var styles = worksheet.Workbook.Styles;
            // An unstyled cell gets the ID "_Italic". Every unstyled cell made italic shares that
            // one style.
            if (cell.StyleId == string.Empty)
            {
                newStyle = new CellStyle();
                newStyle.Font = new Font() { Italic = true };
            }
            else if (!styles.ContainsKey(cell.StyleId))
            {
                throw new NoStyleException(cell.StyleId);
            }
            else
            {
                CellStyle cStyle = styles[cell.StyleId];
                newStyle = cStyle.Clone();
                if (cStyle.Font == null)
                {
                    newStyle.Font = new Font() { Italic = true };
                }
                else if (!cStyle.Font.Italic)
                {
                    newStyle.Font.Italic = true;
                }
                else
                {
                    // The cell is already italic, so neither the ID nor the style is changed.
                    return;
                }
            }

            // Suffixes stack in the order they are applied, so "S_Bold_Italic" and "S_Italic_Bold"
            // are separate styles with the same appearance.
            var newStyleId = cell.StyleId + "_Italic";
            // An existing entry with this ID is reused as it is, even if it was registered with
            // different properties.
            if (!styles.ContainsKey(newStyleId))
            {
                styles.Add(newStyleId, newStyle);
            }
            cell.StyleId = newStyleId;
        }

        /// <summary>
        /// Formats the specified cell in bold.
        /// </summary>
        public void MakeCellBold(uint rowNum, uint colNum)
        {
            CellContent cell = getContent(rowNum, colNum);
            CellStyle newStyle;
            var styles = worksheet.Workbook.Styles;
            if (cell.StyleId == string.Empty)
            {
                // This mirrors MakeCellItalic. Unstyled cells share the style "_Bold".
                newStyle = new CellStyle();
                newStyle.Font = new Font() { Bold = true };
            }
            else if (!styles.ContainsKey(cell.StyleId))
            {
                throw new NoStyleException(cell.StyleId);
            }
            else
            {
                CellStyle cStyle = styles[cell.StyleId];
                newStyle = cStyle.Clone();
                if (cStyle.Font == null)
                {
                    newStyle.Font = new Font() { Bold = true };
                }
                else if (!cStyle.Font.Bold)
                {
                    newStyle.Font.Bold = true;
                }
                else
                {
                    // The cell is already bold, so nothing changes.
                    return;
                }
            }

            var newStyleId = cell.StyleId + "_Bold";
            if (!styles.ContainsKey(newStyleId))
            {
                styles.Add(newStyleId, newStyle);
            }
            cell.StyleId = newStyleId;
        }

        /// <summary>
        /// Gets the value of the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to get</param>
        /// <param name="colNum">The column of the cell to get</param>
        /// <returns>The value of the specified cell</returns>
        public CellData GetCellValue(uint rowNum, uint colNum)
        {
            // This goes through getContent, so reading an empty cell creates it with a null value.
            return getContent(rowNum, colNum).Value;
        }

        /// <summary>
        /// Gets the specified cell.
        /// </summary>
        /// <param name="rowNum">The row of the cell to get</param>
        /// <param name="colNum">The column of the cell to get</param>
        /// <returns>The specified cell, or null if the cell does not exist</returns>
        public Cell GetCell(uint rowNum, uint colNum)
        {
            // Find uses the primary key, so the object array must list the row first and then the
            // column, both as uint.
            var resultRow = cellTable.Rows.Find(new object[] { rowNum, colNum });
            if (resultRow != null)
            {
                // Unlike GetCellValue, this lookup never creates a cell, and it returns null for
                // an empty position.
                return new Cell(resultRow.Field<uint>(COL_ROWNUM), resultRow.Field<uint>(COL_COLNUM), resultRow.Field<CellContent>(COL_CONTENT));
            }
            else
            {
                return null;
            }
        }

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Each enumeration runs a new query sorted by row and then column, no matter what
            // order the cells were inserted in.
            return new CellEnumerator(queryAllCells());
        }

        #endregion


        /// <summary>
        /// Retrieves a list of all cells in the current data table and ensures
        /// that the query is ordered by row number and column number.
        /// </summary>
        /// <returns>
        /// A list of DataRows, in the order that they should appear in
        /// the serialized worksheet.
        /// </returns>
        private IEnumerator<DataRow> queryAllCells()
        {
            // The query is deferred; the sort happens on the first MoveNext.
            var query = from cellRow in this.cellTable.AsEnumerable()
                        orderby cellRow.Field<uint>(COL_ROWNUM), cellRow.Field<uint>(COL_COLNUM)
                        select cellRow;

            return query.GetEnumerator();
        }

        /// <summary>
        /// Retrieves the CellContent object for the specified cell and creates
        /// it if it does not exist.
        /// </summary>
        /// <param name="rowNum">The row of the cell to retrieve</param>
        /// <param name="colNum">The column of the cell to retrieve</param>
        /// <returns>The CellContent object of the specified cell</returns>
        private CellContent getContent(uint rowNum, uint colNum)
        {
            var cellRow = cellTable.Rows.Find(new object[] { rowNum, colNum });
            if (cellRow == null)
            {
                // A new cell starts with a null value and an empty StyleId. The style helpers
                // treat an empty StyleId as meaning there is no style.
                var content = new CellContent(null, string.Empty);
                cellRow = cellTable.Rows.Add(new object[] { rowNum, colNum, content });
                return content;
            }
            else
            {
                return (CellContent)(cellRow[contentCol]);
            }
        }

        public class NoStyleException : InvalidOperationException
        {
            public NoStyleException(string styleId) : base("Cell style \"" + styleId + "\" does not exist in the workbook") { }
        }
    }
}
