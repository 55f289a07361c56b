/*
 * Tests the Galnevik.MSProjectHelper field helpers and TimescaledDataAdapter on fresh projects
 * from Application.FileNew. The tests cover the field catalogues and their types, names and
 * writability. They also cover reading and writing fields of tasks, resources and assignments,
 * including the errors for fields that have no constant or are unknown. They finish with actual
 * work written and read back per period.
 */
using System;
using System.Linq;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;
using Xunit;

public class HelperTests
{
	static Project newProject()
	{
		return new Application().FileNew();
	}

	[Fact]
	public void CataloguesLoadAndListFieldsByType()
	{
		var numbers = TaskHelper.GetFieldList(FieldDataTypeEnum.Number);
		// The number list holds the field with this id and leaves out the text field Text1;
		// non-enterprise text fields all have constant names starting with pjTask.
		Assert.Contains(numbers, f => (int)f.FieldId == 188743768);
		Assert.DoesNotContain(numbers, f => f.FieldId == PjField.pjTaskText1);
		Assert.All(TaskHelper.GetFieldList(FieldDataTypeEnum.Text).Where(f => !f.Enterprise), f => Assert.StartsWith("pjTask", f.ConstantName));
		Assert.StartsWith("pjTaskText", TaskHelper.GetFieldInfo((PjField)188743734).ConstantName);
		Assert.Equal(FieldDataTypeEnum.Duration, TaskHelper.GetFieldType(PjField.pjTaskDuration));
		Assert.False(TaskHelper.FieldIsWritable(PjField.pjTaskRemainingWork));
		// The resource field with this id can be written for a material resource; the next test
		// writes a resource type through it.
		Assert.True(ResourceHelper.FieldIsWritable((PjField)205521196, PjResourceTypes.pjResourceTypeMaterial));
		Assert.NotEqual(string.Empty, AssignmentHelper.GetFieldName(PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork));
	}

	[Fact]
	public void HelpersGetAndSetFieldsOfTasksResourcesAndAssignments()
	{
		Project p = newProject();
		Task t = p.Tasks.Add("Walls");
		Resource r = p.Resources.Add("Mason");
		TaskHelper.SetFieldValue(t, PjField.pjTaskText1, "north");
		// Durations are in minutes, so 960 is two days of 480 minutes.
		TaskHelper.SetFieldValue(t, PjField.pjTaskDuration, 960);
		ResourceHelper.SetFieldValue(r, (PjField)205521196, PjResourceTypes.pjResourceTypeMaterial);
		Assignment a = t.Assignments.Add(t.ID, r.ID);
		// GetFieldConstant maps the task's Work field to its assignment field. pjTaskDuration has
		// no such counterpart and throws NoFieldForConstantException.
		AssignmentHelper.SetFieldValue(a, PjField.pjTaskWork.GetFieldConstant(), 5.0);

		Assert.Equal("north", t.GetFieldValue(PjField.pjTaskText1));
		Assert.Equal(960, t.GetFieldValue(PjField.pjTaskDuration));
		Assert.Equal(PjResourceTypes.pjResourceTypeMaterial, r.Type);
		Assert.Equal(5.0, a.GetFieldValue(PjAssignmentField.pjAssignmentWork));
		Assert.Throws<NoFieldForConstantException>(() => PjField.pjTaskDuration.GetFieldConstant());
		Assert.Throws<InvalidTaskFieldException>(() => t.GetFieldValue((PjField)12345));
	}

	[Fact]
	public void TimescaledWorkIsWrittenAndReadPerPeriod()
	{
		Project p = newProject();
		p.ProjectStart = new DateTime(2026, 3, 2);
		Task t = p.Tasks.Add("Roof");
		Assignment a = t.Assignments.Add(t.ID, p.Resources.Add("Roofer").ID);
		// 4800 minutes are ten 480-minute days, so the assignment runs past the week that is read.
		a.Work = 4800.0; // ten days
		DateTime mon = new DateTime(2026, 3, 2), fri = new DateTime(2026, 3, 6);

		// The 10 is a total of hours for Monday to Friday: reading the whole week gives 10 back,
		// and the task's actual work becomes 600 minutes.
		TimescaledDataAdapter.Write(mon, fri, PjTimescaleUnit.pjTimescaleDays, a, PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork, 10);

		Assert.Equal(10, TimescaledDataAdapter.Read(mon, fri, PjTimescaleUnit.pjTimescaleWeeks, a, PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork).Value, 6);
		// Planned work for that first week is five 8-hour days, so 40 hours.
		Assert.Equal(40, TimescaledDataAdapter.Read(mon, fri, PjTimescaleUnit.pjTimescaleWeeks, a, PjAssignmentTimescaledData.pjAssignmentTimescaledWork).Value, 6);
		// There is no actual work two weeks later, so Read gives null rather than 0.
		Assert.Null(TimescaledDataAdapter.Read(mon.AddDays(14), fri.AddDays(14), PjTimescaleUnit.pjTimescaleDays, a, PjAssignmentTimescaledData.pjAssignmentTimescaledActualWork));
		Assert.Equal(600.0, (double)t.ActualWork);
	}
}
