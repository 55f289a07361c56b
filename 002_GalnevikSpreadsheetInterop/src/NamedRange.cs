using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;

namespace Galnevik.SpreadsheetInterop
{
    /// <summary>
    /// Named range (defined name) area in a worksheet
    /// </summary>
    public class NamedRange
    {

        Worksheet worksheet;

        string name;

        List<CellRange> parts = new List<CellRange>();

        /// <summary>
        /// Create a new named range area
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="name">Name</param>
        /// <param name="rowNum1">Start row index</param>
        /// <param name="colNum1">Start column index</param>
        /// <param name="rowNum2">Finish row index</param>
        /// <param name="colNum2">Finish column index</param>
        public NamedRange(Worksheet worksheet, string name, uint rowNum1 = 0, uint colNum1 = 0, uint rowNum2 = 0, uint colNum2 = 0)
        {
            this.worksheet = worksheet;
            this.name = name;

            parts.Add(new CellRange(rowNum1, colNum1, rowNum2, colNum2));
        }

        /// <summary>
        /// Create a new named range defined by a formula
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="name">Name</param>
        /// <param name="formula">Defined name formula</param>
        public NamedRange(Worksheet worksheet, string name, string formula)
        {
            this.worksheet = worksheet;
            this.name = name;
            this.Formula = formula;
        }

        /// <summary>
        /// NamedRange parts
        /// </summary>
        public List<CellRange> Parts
        {
            get { return parts; }
        }

        /// <summary>
        /// Defined name of the range
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Worksheet name
        /// </summary>
        public string WorksheetName
        {
            get { return worksheet.Name; }
        }

        /// <summary>
        /// Defined name formula
        /// </summary>
        public string Formula { get; set; }

        /// <summary>
        /// Enumerate cell addresses IEnumerable DataRow 
        /// </summary>
        public AddressCollection Cells
        {
            // Builds a new de-duplicated address set on every access; overlapping parts yield each
            // cell once.
            get
            {
                var tbl = new AddressCollection();

                foreach (var part in parts)
                {
                    // Row2 and Col2 are never below Row1 and Col1, since CellRange checks this.
                    for (uint i = part.Row1; i <= part.Row2; i++)
                    {
                        for (uint j = part.Col1; j <= part.Col2; j++)
                        {
                            tbl.Add(i, j);
                        }
                    }
                }

                return tbl;
            }
        }

        /// <summary>
        /// Add a new range part
        /// </summary>
        /// <param name="part">Range part</param>
        public void AddPart(CellRange part)
        {
            parts.Add(part);
        }

        /// <summary>
        /// Add a new range part
        /// </summary>
        /// <param name="rowNum1">Start row index</param>
        /// <param name="colNum1">Start column index</param>
        /// <param name="rowNum2">Finish row index</param>
        /// <param name="colNum2">Finish column index</param>
        public void AddPart(uint rowNum1, uint colNum1, uint rowNum2, uint colNum2)
        {
            AddPart(new CellRange(rowNum1, colNum1, rowNum2, colNum2));
        }

        /// <summary>
        /// Add a single cell to range
        /// </summary>
        /// <param name="rowNum">Row index</param>
        /// <param name="colNum">Column index</param>
        public void AddCell(uint rowNum, uint colNum)
        {
            parts.Add(new CellRange(rowNum, colNum, rowNum, colNum));
        }

        /// <summary>
        /// Cell addresses container
        /// </summary>
        public class AddressCollection : IEnumerable
        {
            DataTable addressTable;

            public AddressCollection()
            {
                addressTable = new DataTable();

                addressTable.PrimaryKey = new DataColumn[] { 
                    addressTable.Columns.Add("Row", typeof(uint)),
                    addressTable.Columns.Add("Col", typeof(uint))
                };
            }

            public void Add(uint rowNum, uint colNum)
            {
                // The primary-key check makes Add idempotent; without it, adding a duplicate would
                // throw a constraint exception.
                if (!addressTable.Rows.Contains(new object[] { rowNum, colNum }))
                {
                    addressTable.Rows.Add(rowNum, colNum);
                }
            }

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return new AddressEnumerator(this);
            }

            /// <summary>
            /// Enumerates sorted by row, then column, regardless of the order addresses were added.
            /// </summary>
            public IEnumerator<DataRow> GetAddressRowEnumerator()
            {
                return addressTable.AsEnumerable()
                    .OrderBy(cellRow => cellRow.Field<uint>("Row"))
                    .ThenBy(cellRow => cellRow.Field<uint>("Col"))
                    .GetEnumerator();
            }

            #endregion
        }

        /// <summary>
        /// Cell address enumerator
        /// </summary>
        public sealed class AddressEnumerator : IEnumerator
        {
            IEnumerator<DataRow> rowEnumerator;

            public AddressEnumerator(AddressCollection addresses)
            {
                this.rowEnumerator = addresses.GetAddressRowEnumerator();
            }

            #region IEnumerator Members

            /// <summary>
            /// Creates a new CellAddress on each read; valid only after MoveNext returned true.
            /// </summary>
            object IEnumerator.Current
            {
                get 
                {
                    var row = rowEnumerator.Current;

                    return new CellAddress(row.Field<uint>("Row"), row.Field<uint>("Col"));
                }
            }

            public void Reset()
            {
                rowEnumerator.Reset();
            }

            public bool MoveNext()
            {
                return rowEnumerator.MoveNext();
            }

            public void Dispose()
            {
                rowEnumerator.Dispose();
            }

            #endregion
        }
    }
}
