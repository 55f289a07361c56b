/*
 * Checks that starting the add-in loads enterprise custom fields into the field catalogues, both
 * through an online server profile and through the Project Online settings. It also checks that a
 * rejected Project Online login only warns. onServer gives an Application whose active profile
 * points at a server. startOnline switches the Project Online settings on just for one start and
 * drives its dialogs. taskField then looks up the loaded task fields by numeric id.
 */
using System.Linq;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.Settings;
using Xunit;

public class EnterpriseFieldsTests
{
	/// <summary>
	/// The profile is set to server type, online state and the given URL; the start reads this
	/// profile to decide whether to fetch the server's fields.
	/// </summary>
	static Application onServer(string url)
	{
		var app = new Application();
		app.Profiles.ActiveProfile.Type = PjProfileType.pjServerProfile;
		app.Profiles.ActiveProfile.ConnectionState = PjProfileConnectionState.pjProfileOnline;
		app.Profiles.ActiveProfile.Server = url;
		return app;
	}

	/// <summary>Starts on the Project Online site with Project Online enabled for the one user and the given password.</summary>
	static ProjectCommunicator.ThisAddIn startOnline(string password, params System.Action<System.Windows.Forms.Form>[] dialogs)
	{
		// MainSettingsManager.Settings is shared by every test, so the enabled flag set here is
		// reset in the finally block even when the start throws; otherwise later tests would also
		// start with Project Online.
		ProjectOnlineSettings online = MainSettingsManager.Settings.ProjectOnline;
		online.Enabled = true;
		online.Username = "pm@tenant.projectonline.test";
		online.Password = password;
		ProjectCommunicator.ThisAddIn addIn = null;
		try
		{
			// The handlers in dialogs answer, in order, the forms the start opens, for example the
			// warning in WrongProjectOnlineCredentialsGiveAWarningAndTheStartGoesOn.
			Dialogs.Run(() => addIn = StartTests.Start(onServer("https://tenant.projectonline.test/sites/pwa")), dialogs);
		}
		finally
		{
			online.Enabled = false;
		}
		return addIn;
	}

	static ClientField taskField(int id)
	{
		// Returns null when the catalogue has no field with that id, which the last test uses to
		// show that a field was never loaded.
		return TaskHelper.GetFieldList(null, true).FirstOrDefault(f => (int)f.FieldId == id);
	}

	[Fact]
	public void StartOnAnOnlineServerProfileAddsTheServersFields()
	{
		StartTests.Start(onServer("http://projectserver.test/pwa"));

		// The field is present and marked Enterprise, it is listed among the flag fields, and a
		// resource field id resolves to its server name.
		Assert.True(taskField(190873600).Enterprise);
		Assert.Contains(TaskHelper.GetFieldList(FieldDataTypeEnum.Flag), f => (int)f.FieldId == 190873601);
		Assert.Equal("Cost Center", ResourceHelper.GetFieldName((PjField)205553664));
	}

	[Fact]
	public void ProjectOnlineAddsTheFieldsWhenTheServerRefuses()
	{
		startOnline("Online-2024");

		Assert.True(taskField(190873610).Enterprise);
		Assert.Equal("Region", ResourceHelper.GetFieldName((PjField)205553670));
	}

	[Fact]
	public void WrongProjectOnlineCredentialsGiveAWarningAndTheStartGoesOn()
	{
		string warning = null;
		// The handler keeps the warning's text and clicks OK so the start can finish; the add-in
		// still gets its ribbon, but the field stays out of the catalogue.
		ProjectCommunicator.ThisAddIn addIn = startOnline("wrong", f => { warning = Dialogs.Text(f); Dialogs.Click(f, "OK"); });

		Assert.Contains("Project Online", warning);
		Assert.NotNull(addIn.Ribbon);
		Assert.Null(taskField(190873699));
	}
}
