/*
 * Base for records built from an array of text fields. Derived constructors read fields by
 * position through the helpers here, which return a default instead of throwing when an index is
 * missing or a number is empty or malformed. A derived FieldNames list labels the same positions
 * so that ToLogString can print them.
 */
namespace ProjectCommunicator.Smeta.ARPS {
using System;

/// <summary>
/// Базовый класс для записей АРПС.
/// </summary>
public class Record {
	internal Record(string[] fields) {
		Type = RecordTypes.None;
		Fields = fields;
	}
	/// <summary>
	/// Тип записи (тригерра), значение внутреннего счетчика.
	/// </summary>
	internal RecordTypes Type { get; set; }
	protected string[] Fields { get; set; }
	protected virtual string[] FieldNames { get; set; }
	/// <summary>
	/// Выводит данные, хранящиеся в записи, в виде строки.
	/// </summary>
	/// <returns>
	/// Строковое представление данных, хранящихся в записи.
	/// </returns>
	public override string ToString() {
		return String.Format("ARPS.Record: Type: {0}", Type.ToString());
	}

	/// <summary>
	/// Pairs each label with the field at the same index, as in " Код записи=X;". Labels past the
	/// end of the array are skipped, and fields past the last label are not printed.
	/// </summary>
	internal virtual string ToLogString() {
		var result = String.Empty;
		if( FieldNames != null) {
			int i = 0;
			foreach (var fieldName in FieldNames) {
				try {
					result = result + " " + fieldName + "=" + Fields[i] + ";";
				} catch (IndexOutOfRangeException) {
				}
				i++;
			}
		}
		return result;
	}

	protected static int toInteger(string s) {
		if (String.IsNullOrEmpty(s)) {
			return 0;
		}
		try {
			return Convert.ToInt32(s);
		} catch (FormatException) {
			return 0;
		}
	}

	protected static short toShort(string s) {
		if (String.IsNullOrEmpty(s)) {
			return 0;
		}
		try {
			return Convert.ToInt16(s);
		} catch (FormatException) {
			return 0;
		}
	}

	/// <summary>
	/// An empty code is replaced by LeadingSubstring(name, 3), upper-cased and right-trimmed, and
	/// then by "None" if that is still empty.
	/// </summary>
	protected static string adjustCode(string code, string name) {
		if (code == String.Empty) {
			code = Common.LeadingSubstring(name, 3).ToUpper().TrimEnd();
			if (code == String.Empty) {
				code = "None";
			}
		}
		return code;
	}

	protected string getStringField(int pos, string defVal = "") {
		try {
			return Fields[pos].Trim();
		} catch (IndexOutOfRangeException) {
			return defVal;
		}
	}

	protected double getDoubleField(int pos) {
		try {
			var s = Fields[pos];
			return toDouble(String.IsNullOrEmpty(s) ? "0" : s);
		} catch (IndexOutOfRangeException) {
			return 0.0;
		}
	}

	static string decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

	/// <summary>
	/// Both '.' and ',' become the current culture's decimal separator, so "2.5" and "2,5" each
	/// parse as 2.5. Text that still fails to parse gives 0.
	/// </summary>
	static double toDouble(string s) {
		var tmpString = s.Replace(".", decSeparator).Replace(",", decSeparator);
		if (tmpString == String.Empty) {
			return 0.0;
		}
		try {
			return Convert.ToDouble(tmpString);
		} catch (FormatException) {
			return 0.0;
		}
	}
}
}
