// Stand-in for Microsoft Project's interop enums: only the constants PlanBridge names or stores.
// Numbers the code states are kept; all others are this stand-in's own, unique within each enum.
namespace Microsoft.Office.Interop.MSProject
{
	public enum PjField
	{
		pjTaskWork = 188743680, pjTaskDuration = 188743683, pjTaskHyperlinkAddress = 188743684,
		pjTaskActualWork = 188743686, pjTaskRemainingWork = 188743687, pjTaskCost = 188743688,
		pjTaskActualCost = 188743689, pjTaskBaselineWork = 188743690, pjTaskBaselineCost = 188743691,
		pjTaskName = 188743694, pjTaskID = 188743706, pjTaskUniqueID = 188743707, pjTaskOutlineLevel = 188743708,
		pjTaskNotes = 188743709, pjTaskSummary = 188743710, pjTaskPercentComplete = 188743712,
		pjTaskPercentWorkComplete = 188743713, pjTaskStart = 188743717, pjTaskFinish = 188743718,
		pjTaskResourceNames = 188743721, pjTaskActualStart = 188743722, pjTaskActualFinish = 188743723,
		pjTaskResume = 188743724, pjTaskOvertimeWork = 188743725, pjTaskActualOvertimeWork = 188743726,
		pjTaskRemainingOvertimeWork = 188743727, pjTaskRegularWork = 188743728,
		pjTaskText1 = 188743731, pjTaskText2, pjTaskText3, pjTaskText4, pjTaskText5, pjTaskText6, pjTaskText7,
		pjTaskText8, pjTaskText9, pjTaskText10,
		pjTaskFlag1 = 188743752, pjTaskFlag2, pjTaskFlag3, pjTaskFlag4, pjTaskFlag5,
		pjTaskNumber1 = 188743768, pjTaskNumber2, pjTaskNumber3, pjTaskNumber4, pjTaskNumber5,
		pjTaskCost1 = 188743786, pjTaskCost2, pjTaskCost3,
		pjTaskDuration1 = 188743811, pjTaskDuration2, pjTaskDuration3,
		pjTaskDate1 = 188743945, pjTaskDate2, pjTaskDate3,
		pjTaskNumber6 = 188743982, pjTaskNumber7, pjTaskNumber8, pjTaskNumber9, pjTaskNumber10,
		pjTaskText11 = 188744000, pjTaskText12, pjTaskText13, pjTaskText14, pjTaskText15,
		pjTaskOutlineCode1 = 188744096, pjTaskOutlineCode2, pjTaskOutlineCode3,

		pjResourceID = 205520896, pjResourceName = 205520897, pjResourceUniqueID = 205520898,
		pjResourceGroup = 205520899, pjResourceCode = 205520900, pjResourceMaxUnits = 205520901,
		pjResourceInitials = 205520902, pjResourceStandardRate = 205520903, pjResourceText1 = 205520904,
		pjResourceText2 = 205520905, pjResourceText3 = 205520906, pjResourceEmailAddress = 205520907,
		pjResourceWork = 205520908, pjResourceCost = 205520909,
		pjResourceMaterialLabel = 205521195, pjResourceType = 205521196,
	}

	// Values of the fields that share names with task fields; PjCustomField values equal PjField values.
	public enum PjAssignmentField
	{
		pjAssignmentWork = 255852544, pjAssignmentActualWork, pjAssignmentRemainingWork, pjAssignmentBaselineWork,
		pjAssignmentCost, pjAssignmentActualCost, pjAssignmentBaselineCost, pjAssignmentPercentWorkComplete,
		pjAssignmentStart, pjAssignmentFinish, pjAssignmentUnits, pjAssignmentResourceName, pjAssignmentTaskName,
	}

	/// <summary>
	/// This stub's PjCustomField has no members, unlike the interop enum, which names the task and
	/// resource custom fields. Here a value can only come from casting a number.
	/// </summary>
	public enum PjCustomField { }

	public enum PjAssignmentTimescaledData
	{
		pjAssignmentTimescaledWork = 8, pjAssignmentTimescaledActualWork = 10, pjAssignmentTimescaledOvertimeWork = 11,
		pjAssignmentTimescaledActualOvertimeWork = 13, pjAssignmentTimescaledBaselineWork = 16,
		pjAssignmentTimescaledCost = 26, pjAssignmentTimescaledActualCost = 28, pjAssignmentTimescaledBaselineCost = 32,
	}

	/// <summary>
	/// Ends at days in this stub; the interop enum also has hours and minutes.
	/// </summary>
	public enum PjTimescaleUnit { pjTimescaleYears = 0, pjTimescaleQuarters = 1, pjTimescaleMonths = 2, pjTimescaleWeeks = 3, pjTimescaleDays = 4 }
	public enum PjResourceTypes { pjResourceTypeWork = 0, pjResourceTypeMaterial = 1, pjResourceTypeCost = 2 }
	public enum PjUnit { pjMinute = 3, pjHour = 5, pjDay = 7, pjWeek = 9, pjMonthUnit = 11 }
	public enum PjCalculation { pjManual = 0, pjAutomatic = -1 }
	public enum PjItemType { pjTaskItem = 0, pjResourceItem = 1 }
	public enum PjAlignment { pjLeft = 0, pjCenter = 1, pjRight = 2 }
	public enum PjProfileType { pjLocalProfile = 0, pjServerProfile = 1 }
	public enum PjProfileConnectionState { pjProfileOffline = 0, pjProfileOnline = 1 }
	public enum PjViewType { pjTaskSheet = 4, pjResourceSheet = 5 }
	public enum PjConstraint { pjASAP = 0, pjSNET = 4 }
	public enum PjTaskLinkType { pjFinishToStart = 1 }
	public enum PjTaskFixedType { pjFixedUnits = 0, pjFixedDuration = 1, pjFixedWork = 2 }
}
