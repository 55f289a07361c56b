/*
 * Checks that importing an estimate text file from the ribbon builds a Project plan. Chapter
 * records become summary tasks, task records become work tasks, and their resource lines become
 * shared resources with assignments. Each test writes its lines to a temp file through import,
 * which drives the file and settings dialogs via Dialogs.Run and returns the host's active
 * project. The assertions trace the input numbers into work, rates, labels and costs. They also
 * cover a file in another format and duplicate resource codes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator;
using ProjectCommunicator.Settings;
using Xunit;

[Collection("Dialogs")]
public class SmetaTests
{
	/// <summary>
	/// Short aliases so the resource-type assertions read as one array.
	/// </summary>
	const PjResourceTypes material = PjResourceTypes.pjResourceTypeMaterial, work = PjResourceTypes.pjResourceTypeWork;

	/// <summary>A task record (20): [2] code, [3] unit, [4] name, [6] salary, [7] machines, [9] materials, [13] worker hours, [26] volume.</summary>
	static string task(string code, string unit, string name, string salary, string machines, string materials, string hours, string volume)
	{
		// All 27 fields start as "0", so any field the helper does not set still parses as zero.
		string[] f = Enumerable.Repeat("0", 27).ToArray();
		f[0] = "20"; f[2] = code; f[3] = unit; f[4] = name; f[6] = salary; f[7] = machines; f[9] = materials; f[13] = hours; f[26] = volume;
		return string.Join("#", f);
	}

	/// <summary>Two chapters; "Бетон" follows a task and has no labour, so it becomes a material of "Разработка грунта".</summary>
	static readonly string[] estimate =
	{
		"3#1#2#3#DOC-1",
		"10#0#1#Земляные работы",
		task("E01-01", "1000 м3", "Разработка грунта", "100", "200", "0", "5", "0.5"),
		"30#1-100-20#чел.-ч#Рабочий#0#10#0#0#0",
		"30#EXC#маш.-ч#Экскаватор#1#2,5#500#0#0",
		"30#SAND#т#Песок#2#1.2#50#0#0",
		task("C-01", "м3", "Бетон", "0", "0", "80", "0", "2"),
		"10#0#2#Монтаж",
		task("E02-01", "т", "Монтаж конструкций", "10", "0", "0", "8", "4"),
		"30#1-100-20#чел.-ч#Рабочий#0#2#0#0#0",
		task("E02-02", "м", "Сварка", "20", "0", "0", "3", "100"),
		"30#1-100-20#чел.-ч#Рабочий#0#0.5#0#0#0",
	};

	/// <summary>
	/// Kept after import so a test can check afterwards that the importer has released the file.
	/// </summary>
	static string path;

	/// <summary>Writes the lines as a cp866 file (path) and imports it from the ribbon into a new project, accepting the settings form.</summary>
	static Project import(string[] lines, params Action<Form>[] dialogs)
	{
		MainRibbon ribbon = StartTests.Start().Ribbon;
		path = Path.GetTempFileName();
		File.WriteAllLines(path, lines, Encoding.GetEncoding(866));
		// The handlers run in order: the file dialog receives path, the settings form is accepted
		// with "Загрузить", and then any extra handlers the caller passes.
		Dialogs.Run(() => ribbon.OnAction("ImportEstimate"),
			new Action<Form>[] { f => Dialogs.File(f, path), f => Dialogs.Click(f, "Загрузить") }.Concat(dialogs).ToArray());
		return PBApp.MSPApp.ActiveProject;
	}

	static string text(string key)
	{
		// Group names come from the add-in's resources, so the expected groups follow whatever UI
		// culture is active.
		return new System.Resources.ResourceManager("ProjectCommunicator.TxtGeneral", typeof(PBApp).Assembly).GetString(key);
	}

	[Fact]
	public void ImportBuildsChaptersTasksResourcesAndAssignments()
	{
		Project p = import(estimate);
		Task[] t = p.Tasks.Cast<Task>().ToArray();
		Func<string, Resource> res = code => p.Resources.Cast<Resource>().Single(r => r.Code == code);
		Func<Task, Resource, Assignment> assn = (task, r) => task.Assignments.Cast<Assignment>().Single(a => a.Resource == r);
		// Each labour line is looked up by its code, so the Рабочий used by three tasks must be
		// one resource.
		Resource volume = res("E01-01"), labour = res("1-100-20"), excavator = res("EXC"), sand = res("SAND"), concrete = res("C-01");

		Assert.Equal(new[] { "Земляные работы", "Разработка грунта", "Монтаж", "Монтаж конструкций", "Сварка" }, t.Select(x => x.Name));
		Assert.Equal(new short[] { 1, 2, 1, 2, 2 }, t.Select(x => x.OutlineLevel));
		// The first task of the second chapter starts at the project start, and Сварка may not
		// start before Монтаж конструкций finishes.
		Assert.Equal(p.ProjectStart, t[3].Start);
		Assert.True((DateTime)t[4].Start >= (DateTime)t[3].Finish);
		// Seven resources: the volume resources E01-01, E02-01 and E02-02, plus the labour, EXC,
		// SAND and C-01.
		Assert.Equal(7, p.Resources.Count);
		Assert.Equal(new[] { MainSettingsManager.Settings.WorkVolumeResGroup, text("ResGroup_Salary"), text("ResGroup_Machinery"), text("ResGroup_Material"), text("ResGroup_Material") },
			new[] { volume, labour, excavator, sand, concrete }.Select(r => r.Group));
		Assert.Equal(new[] { material, work, work, material, material }, new[] { volume, labour, excavator, sand, concrete }.Select(r => r.Type).ToArray());
		// Rates are the price field of each resource line (500, 50), and for C-01 the materials
		// field (80) of the absorbed task.
		Assert.Equal(new[] { 0.0, 0, 500, 50, 80 }, new[] { volume, labour, excavator, sand, concrete }.Select(r => (double)r.StandardRate));
		Assert.Equal(new[] { "(x10^-3) 1000 м3", "т", "м3" }, new[] { volume, sand, concrete }.Select(r => r.MaterialLabel));
		// Work is quantity × task volume 0.5. Labour is 10 h × 0.5 = 5 h = 300 min, and the
		// excavator is "2,5" (comma decimal) × 0.5 = 75 min. Sand is 1.2 × 0.5 = 0.6, and concrete
		// keeps its own volume 2.
		Assert.Equal(new[] { 500, 300, 75, 0.6, 2 }, new[] { volume, labour, excavator, sand, concrete }.Select(r => Math.Round((double)assn(t[1], r).Work, 6)));
		// 2 h × volume 4 = 8 h = 480 min. The next line gives 0.5 h × 100 = 50 h = 3000 min.
		Assert.Equal(480.0, (double)assn(t[3], labour).Work);
		Assert.Equal(3000.0, (double)assn(t[4], labour).Work);
		Assert.Equal("500", t[1].GetField((PjField)188743768));
		Assert.Equal("[x10^-3] 1000 м3", t[1].GetField((PjField)188743734));
		// Opening with FileShare.None throws if the import still holds the temp file.
		File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
	}

	[Fact]
	public void TheLastTaskIsFinishedLikeTheOthers()
	{
		Task[] t = import(estimate).Tasks.Cast<Task>().ToArray();

		foreach (Task x in new[] { t[1], t[3], t[4] })
		{
			Assert.Equal(PjTaskFixedType.pjFixedWork, x.Type);
			Assert.Equal(x.Duration, x.Duration1);
		}
		// The costs match salary × volume: 10 × 4 = 40 and 20 × 100 = 2000.
		Assert.Equal(40.0, (double)t[3].Cost);
		Assert.Equal(2000.0, (double)t[4].Cost);
	}

	[Fact]
	public void AFileInAnotherFormatGivesTheFormatMessageAndChangesNothing()
	{
		// The lines lack the leading header record, so the import must stop with a message naming
		// АРПС. It must also leave ScreenUpdating on.
		Project p = import(new[] { "10#Глава 1", "20#Работа#м3#5" }, f => { Assert.Contains("АРПС", Dialogs.Text(f)); Dialogs.Click(f, "OK"); });

		Assert.Equal(0, p.Tasks.Count);
		Assert.Equal(0, p.Resources.Count);
		Assert.True(PBApp.MSPApp.ScreenUpdating);
	}

	[Fact]
	public void DuplicateCodesGetASuffix()
	{
		// M-1 appears twice, and a material reuses A-1, which is already the code of the task's
		// volume resource.
		Project p = import(new[] { "10#0#1#Глава", task("A-1", "м3", "Работа", "10", "0", "0", "1", "1"),
			"30#M-1#т#Щебень#2#1#100#0#0", "30#M-1#т#Гравий#2#1#120#0#0", "30#A-1#м3#Работа#2#1#70#0#0" });

		// The second M-1 gets the suffix ~01, and the first keeps its code.
		Assert.Equal(new[] { "M-1 Щебень", "M-1~01 Гравий" },
			p.Resources.Cast<Resource>().Where(r => r.Code.StartsWith("M-1")).Select(r => r.Code + " " + r.Name));
		// A material with the task's code and name gets suffixes too, and keeps its price.
		Assert.Equal(70.0, (double)p.Resources.Cast<Resource>().Single(r => r.Code == "A-1~01").StandardRate);
	}
}
