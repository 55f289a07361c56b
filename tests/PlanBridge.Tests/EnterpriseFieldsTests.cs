using System.Linq;
using Galnevik.MSProjectHelper;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.Settings;
using Xunit;

public class EnterpriseFieldsTests
{
	static Application onServer(string url)
	{
		var app = new Application();
		app.Profiles.ActiveProfile.Type = PjProfileType.pjServerProfile;
		app.Profiles.ActiveProfile.ConnectionState = PjProfileConnectionState.pjProfileOnline;
		app.Profiles.ActiveProfile.Server = url;
		return app;
	}

	static ClientField taskField(int id)
	{
		return TaskHelper.GetFieldList(null, true).FirstOrDefault(f => (int)f.FieldId == id);
	}

	[Fact]
	public void StartOnAnOnlineServerProfileAddsTheServersFields()
	{
		StartTests.Start(onServer("http://projectserver.test/pwa"));

		Assert.True(taskField(190873600).Enterprise);
		Assert.Contains(TaskHelper.GetFieldList(FieldDataTypeEnum.Flag), f => (int)f.FieldId == 190873601);
		Assert.Equal("Cost Center", ResourceHelper.GetFieldName((PjField)205553664));
	}

	[Fact]
	public void ProjectOnlineAddsTheFieldsWhenTheServerRefuses()
	{
		ProjectOnlineSettings online = MainSettingsManager.Settings.ProjectOnline;
		online.Enabled = true;
		online.Username = "pm@tenant.projectonline.test";
		online.Password = "Online-2024";
		try
		{
			StartTests.Start(onServer("https://tenant.projectonline.test/sites/pwa"));
		}
		finally
		{
			online.Enabled = false;
		}

		Assert.True(taskField(190873610).Enterprise);
		Assert.Equal("Region", ResourceHelper.GetFieldName((PjField)205553670));
	}

	[Fact]
	public void WrongProjectOnlineCredentialsGiveAWarningAndTheStartGoesOn()
	{
		ProjectOnlineSettings online = MainSettingsManager.Settings.ProjectOnline;
		online.Enabled = true;
		online.Username = "pm@tenant.projectonline.test";
		online.Password = "wrong";
		string warning = null;
		ProjectCommunicator.ThisAddIn addIn = null;
		try
		{
			Dialogs.Run(() => addIn = StartTests.Start(onServer("https://tenant.projectonline.test/sites/pwa")),
				f => { warning = Dialogs.Text(f); Dialogs.Click(f, "OK"); });
		}
		finally
		{
			online.Enabled = false;
		}

		Assert.Contains("Project Online", warning);
		Assert.NotNull(addIn.Ribbon);
		Assert.Null(taskField(190873699));
	}
}
