// Stand-in helper: the text form of task and resource fields, as Microsoft Project's GetField/SetField exchange it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Office.Interop.MSProject
{
	internal static class FieldText
	{
		/// <summary>The typed property a field constant names (without its prefix), or null for a text-table field.</summary>
		static PropertyInfo property(object owner, string prefix, int id)
		{
			string name = Enum.GetName(typeof(PjField), id);
			if (name == null || !name.StartsWith(prefix))
				return null;
			return owner.GetType().GetProperty(name.Substring(prefix.Length),
				BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		}

		public static string Get(object owner, string prefix, int id, Dictionary<int, string> fields)
		{
			PropertyInfo p = property(owner, prefix, id);
			string text;
			if (p == null)
				return fields.TryGetValue(id, out text) ? text : string.Empty;
			object value = p.GetValue(owner, null);
			if (value == null)
				return string.Empty;
			if (p.Name.StartsWith("Duration"))
				return (Convert.ToDouble(value) / Calendar.MinutesPerDay) + " days";
			if (p.Name.EndsWith("Work"))
				return (Convert.ToDouble(value) / 60) + " hrs";
			if (value is DateTime)
				return ((DateTime)value).ToString("g");
			return value.ToString();
		}

		public static void Set(object owner, string prefix, int id, string value, Dictionary<int, string> fields)
		{
			PropertyInfo p = property(owner, prefix, id);
			if (p == null)
			{
				fields[id] = value;
				return;
			}
			if (!p.CanWrite)
				throw new InvalidOperationException("The field is read-only: " + p.Name);
			// Only the text before the first space counts, so a unit written there is ignored: "2
			// wks" for a duration sets 2 days. Microsoft Project reads the unit.
			string number = value.Split(' ')[0];
			object typed;
			if (p.Name.StartsWith("Duration"))
				typed = (int)Math.Round(double.Parse(number) * Calendar.MinutesPerDay);
			else if (p.Name.EndsWith("Work"))
				typed = double.Parse(number) * 60;
			else if (p.PropertyType == typeof(string))
				typed = value;
			else if (p.PropertyType.IsEnum)
				typed = Enum.Parse(p.PropertyType, value, true);
			else if (p.PropertyType == typeof(bool))
				typed = bool.Parse(value);
			else if (p.Name == "Start" || p.Name == "Finish")
				typed = DateTime.Parse(value);
			else if (p.Name.StartsWith("Percent"))
				typed = short.Parse(number);
			else
				typed = double.Parse(number);
			p.SetValue(owner, typed, null);
		}
	}
}
