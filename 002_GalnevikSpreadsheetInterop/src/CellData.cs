/*
 * Models a cell's typed value: an abstract base holds a type tag fixed at construction, and each
 * subclass carries the value for one kind. The reader picks the subclass, so callers switch on
 * Type and then cast to read the typed Value.
 */
using System;

namespace Galnevik.SpreadsheetInterop
{
	public abstract class CellData
	{
		public enum Types
		{
			Undefined,
			String,
			SharedString,
			Number,
			Date,
			Formula
		}

		Types dataType;

		public CellData(Types dataType)
		{
			this.dataType = dataType;
		}

		public Types Type
		{
			get
			{
				return this.dataType;
			}
		}
	}


	public class CellDataString : CellData
	{
		string stringValue;

		/// <summary>
		/// shared defaults to true, so new CellDataString("x") is tagged SharedString, and passing
		/// false tags it String. The tag is the only difference, as the text is stored either way.
		/// </summary>
		public CellDataString(string value, bool shared = true): base(selectType(shared))
		{
			this.stringValue = value;
		}

		public string Value
		{
			get
			{
				return this.stringValue;
			}
		}

		static Types selectType(bool shared)
		{
			if (shared) return Types.SharedString;
			else return Types.String;
		}
	}
	

	public class CellDataNumeric : CellData
	{
		double numericValue;

		public CellDataNumeric(double value) : base(CellData.Types.Number)
		{
			this.numericValue = value;
		}

		public double Value
		{
			get
			{
				return this.numericValue;
			}
		}
	}

	public class CellDataDate : CellData
	{
		DateTime dateValue;

		public CellDataDate(DateTime value)
			: base(CellData.Types.Date)
		{
			this.dateValue = value;
		}

		public DateTime Value
		{
			get
			{
				return this.dateValue;
			}
		}
	}

	public class CellDataFormula : CellData
	{
		public enum FormulaTypes
		{
			Normal,
			Array
		}

		string formulaValue;

		public CellDataFormula(string formula, FormulaTypes type)
			: base(CellData.Types.Formula)
		{
			this.formulaValue = formula;
			this.FormulaType = type;
		}

		public string Value
		{
			get
			{
				return this.formulaValue;
			}
		}

		/// <summary>
		/// Settable after construction, unlike the base Type, which stays Formula.
		/// </summary>
		public FormulaTypes FormulaType { get; set; }
	}
}
