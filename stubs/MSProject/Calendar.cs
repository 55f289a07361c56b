// Stand-in helper: the one working calendar of the Microsoft Project stand-in (Monday to Friday, 08:00-16:00).
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.MSProject
{
	/// <summary>
	/// Schedules work on one unbroken daily shift with no holidays or exceptions, unlike Project's
	/// Standard calendar, which pauses from 12:00 to 13:00 and ends at 17:00; AddWork and
	/// WorkBetween walk this shift day by day through NextStart and Workdays.
	/// </summary>
	internal static class Calendar
	{
		public const int DayStartHour = 8, MinutesPerDay = 480;

		public static bool IsWorkday(DateTime d)
		{
			return d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday;
		}

		/// <summary>The working start on or after the given moment.</summary>
		public static DateTime NextStart(DateTime d)
		{
			if (d.TimeOfDay >= TimeSpan.FromHours(DayStartHour) + TimeSpan.FromMinutes(MinutesPerDay))
				d = d.Date.AddDays(1);
			if (d.TimeOfDay < TimeSpan.FromHours(DayStartHour))
				d = d.Date.AddHours(DayStartHour);
			while (!IsWorkday(d))
				d = d.Date.AddDays(1).AddHours(DayStartHour);
			return d;
		}

		/// <summary>Adds working minutes; the finish of a whole day is 16:00 of that day.</summary>
		public static DateTime AddWork(DateTime start, double minutes)
		{
			DateTime d = NextStart(start);
			while (minutes > 0)
			{
				double left = (d.Date.AddHours(DayStartHour).AddMinutes(MinutesPerDay) - d).TotalMinutes;
				if (minutes <= left)
					return d.AddMinutes(minutes);
				minutes -= left;
				d = NextStart(d.Date.AddDays(1));
			}
			return d;
		}

		public static double WorkBetween(DateTime start, DateTime finish)
		{
			double m = 0;
			foreach (DateTime day in Workdays(start, finish))
			{
				DateTime a = day.AddHours(DayStartHour), b = a.AddMinutes(MinutesPerDay);
				if (start > a) a = start;
				if (finish < b) b = finish;
				if (b > a) m += (b - a).TotalMinutes;
			}
			return m;
		}

		public static List<DateTime> Workdays(DateTime from, DateTime to)
		{
			var days = new List<DateTime>();
			for (DateTime d = from.Date; d <= to.Date; d = d.AddDays(1))
				if (IsWorkday(d))
					days.Add(d);
			return days;
		}

		/// <summary>The start of the period of the given unit that holds the date (weeks start on Monday).</summary>
		public static DateTime PeriodStart(DateTime d, PjTimescaleUnit unit)
		{
			d = d.Date;
			switch (unit)
			{
				case PjTimescaleUnit.pjTimescaleYears: return new DateTime(d.Year, 1, 1);
				case PjTimescaleUnit.pjTimescaleQuarters: return new DateTime(d.Year, (d.Month - 1) / 3 * 3 + 1, 1);
				case PjTimescaleUnit.pjTimescaleMonths: return new DateTime(d.Year, d.Month, 1);
				case PjTimescaleUnit.pjTimescaleWeeks: return d.AddDays(-(((int)d.DayOfWeek + 6) % 7));
				default: return d;
			}
		}

		public static DateTime NextPeriod(DateTime periodStart, PjTimescaleUnit unit)
		{
			switch (unit)
			{
				case PjTimescaleUnit.pjTimescaleYears: return periodStart.AddYears(1);
				case PjTimescaleUnit.pjTimescaleQuarters: return periodStart.AddMonths(3);
				case PjTimescaleUnit.pjTimescaleMonths: return periodStart.AddMonths(1);
				case PjTimescaleUnit.pjTimescaleWeeks: return periodStart.AddDays(7);
				default: return periodStart.AddDays(1);
			}
		}
	}
}
