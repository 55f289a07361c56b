/*
 * Starts the add-in the way the host does and checks what startup and the settings form leave
 * behind. Start creates or reuses a Project application, ensures an active project, and calls
 * Startup. Other test classes also call Start, which sets PBApp.MSPApp for them. The remaining
 * tests cover saving and reloading settings, the OK button's validation, refused registration, and
 * the task limit of an unregistered copy.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator;
using ProjectCommunicator.Licensing;
using ProjectCommunicator.Settings;
using Xunit;

public class StartTests
{
	/// <summary>Starts the add-in on a new stand-in project, as the host does.</summary>
	public static ThisAddIn Start(Microsoft.Office.Interop.MSProject.Application app = null)
	{
		app = app ?? new Microsoft.Office.Interop.MSProject.Application();
		// FileNew is called only when the application has no active project, so a passed-in app
		// keeps its project.
		if (app.ActiveProject == null)
			app.FileNew();
		var addIn = new ThisAddIn();
		addIn.Startup(app);
		return addIn;
	}

	[Fact]
	public void StartupTakesTheHostsApplicationAndLanguageAndBuildsTheRibbon()
	{
		CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
		// With this LanguageID, Startup is expected to choose PBApp.CultureIdRu and a UI culture
		// whose two-letter name is "ru".
		var app = new Microsoft.Office.Interop.MSProject.Application { LanguageID = 1049 };
		try
		{
			ThisAddIn addIn = Start(app);

			Assert.Same(app, PBApp.MSPApp);
			Assert.Equal(PBApp.CultureIdRu, PBApp.CultureId);
			Assert.Equal("ru", Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
			Assert.Contains("id=\"Settings\"", addIn.Ribbon.GetCustomUI());
		}
		finally
		{
			// Restores the thread culture and restarts on a fresh application, so later tests do
			// not run against this host.
			Thread.CurrentThread.CurrentUICulture = culture;
			Start();
		}
	}

	[Fact]
	public void SettingsEditedInTheFormAreSavedAndShownAgain()
	{
		ThisAddIn addIn = Start();
		Dialogs.Run(() => addIn.Ribbon.OnAction("Settings"), f =>
		{
			Dialogs.Find<TextBox>(f, "smtpServerText").Text = "127.0.0.1";
			Dialogs.Find<NumericUpDown>(f, "smtpPortNumeric").Value = 2525;
			Dialogs.Click(f, "OK");
		});
		string shown = null;
		Dialogs.Run(() => addIn.Ribbon.OnAction("Settings"), f =>
		{
			shown = Dialogs.Find<TextBox>(f, "smtpServerText").Text + ":" + Dialogs.Find<NumericUpDown>(f, "smtpPortNumeric").Value;
			f.Close();
		});

		Assert.Equal("127.0.0.1:2525", shown);
		// The edited server must also have reached MainSettings.xml in the settings directory, not
		// only the reopened form.
		Assert.Contains("<Server>127.0.0.1</Server>", System.IO.File.ReadAllText(SettingsStore.SettingsDirectory + "MainSettings.xml"));
	}

	[Fact]
	public void AnEmptyRequiredSettingKeepsOkDisabled()
	{
		ThisAddIn addIn = Start();
		bool okEnabled = true;
		Dialogs.Run(() => addIn.Ribbon.OnAction("Settings"), f =>
		{
			Dialogs.Find<TextBox>(f, "pop3LoginText").Text = string.Empty;
			// Forces validation of the emptied login, which is what disables OK.
			f.ValidateChildren();
			okEnabled = Dialogs.Find<Button>(f, "okButton").Enabled;
			f.Close();
		});

		Assert.False(okEnabled);
	}

	[Fact]
	public void RegistrationIsRefusedWithoutTheServicesAnswer()
	{
		Assert.False(RegistrationManager.Instance.CheckRegistration(new byte[] { 1, 2, 3, 4 }));
		Assert.False(RegistrationManager.Instance.AppRegistered);
		Assert.Null(RegistrationManager.Instance.RegistrationKey);
	}

	[Fact]
	public void AnUnregisteredCopyRefusesProjectsOverTheTaskLimit()
	{
		Project p = new Microsoft.Office.Interop.MSProject.Application().FileNew();
		// Exactly TaskLimit tasks pass the check. One more must throw, with the new count in the
		// message.
		for (int i = 0; i < Policy.TaskLimit; i++)
			p.Tasks.Add("T" + i);
		Policy.CheckTaskQty(p);

		p.Tasks.Add("One too many");
		var ex = Assert.Throws<RestrictionException>(() => Policy.CheckTaskQty(p));
		Assert.Contains((Policy.TaskLimit + 1).ToString(), ex.Message);
	}
}
