/*
 * Writes and reads assignment timescaled data over a date range, spreading a total evenly across
 * the returned periods on write and summing them on read. For work resources, work-type data is
 * multiplied by 60 when written and divided by 60 when read, so a value round-trips unchanged.
 * Both methods share a static call counter that forces a full garbage collection every 10,000
 * counted calls.
 */
using System;

using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
	public class TimescaledDataAdapter
	{
		//Counter for GC memory release
		private static uint tsdUsageCounter = 0;

		public static void Write(DateTime perStart, DateTime perEnd, PjTimescaleUnit dimension, Assignment assn, PjAssignmentTimescaledData dataType, double value)
		{
			TimeScaleValues assnTSDs = assn.TimeScaleData(perStart, perEnd, dataType, dimension);
			int valuesCount = assnTSDs.Count > 0 ? assnTSDs.Count : 1;
			// The total is split evenly: 8 over four periods writes 2 to each, or 120 after
			// scaling work by 60. With no periods the divisor falls back to 1 so nothing divides
			// by zero, and nothing is written.
			double valuesIncrement = value / valuesCount;

			foreach (TimeScaleValue tv in assnTSDs)
			{
				double itemValue = valuesIncrement;
				if (assn.ResourceType == PjResourceTypes.pjResourceTypeWork)
				{
					switch (dataType)
					{
						case PjAssignmentTimescaledData.pjAssignmentTimescaledWork:
						case PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork:
						case PjAssignmentTimescaledData.pjAssignmentTimescaledActualOvertimeWork:
						case PjAssignmentTimescaledData.pjAssignmentTimescaledOvertimeWork:
							itemValue *= 60;
							break;
						default:
							break;
					}
				}
				tv.Value = itemValue;
			}
			tsdUsageCounter++;
			if (tsdUsageCounter >= 10000)
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
				tsdUsageCounter = 0;
			}
		}

		public static double? Read(DateTime perStart, DateTime perEnd, PjTimescaleUnit dimension, Assignment assn, PjAssignmentTimescaledData dataType)
		{
			double? result = null;
			TimeScaleValues assnTSDs = null;

			// A null assignment or a start after the end returns null without calling Project or
			// advancing the counter.
			if (assn != null && perStart <= perEnd)
			{
				assnTSDs = assn.TimeScaleData(perStart, perEnd, dataType, dimension);
				foreach (TimeScaleValue tv in assnTSDs)
				{
					// Periods whose value prints as an empty string are skipped, so the result
					// stays null unless at least one period holds a value.
					if (!string.IsNullOrEmpty(tv.Value.ToString()))
					{
						double itemValue = (double)tv.Value;
						if (assn.ResourceType == PjResourceTypes.pjResourceTypeWork)
						{
							switch (dataType)
							{
								case PjAssignmentTimescaledData.pjAssignmentTimescaledWork:
								case PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork:
								case PjAssignmentTimescaledData.pjAssignmentTimescaledActualOvertimeWork:
								case PjAssignmentTimescaledData.pjAssignmentTimescaledOvertimeWork:
									itemValue /= 60;
									break;
								default:
									break;
							}
						}
						if (result != null)
						{
							result += itemValue;
						}
						else
						{ 
							result = itemValue; 
						}
					}
				}

				tsdUsageCounter++;
				if (tsdUsageCounter >= 10000)
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					tsdUsageCounter = 0;
				}

			}
			return result;
		}

	}
}
