// The host example: a short program that does Microsoft Project's part for the add-in. It opens the
// project file named on its command line (the stand-in's XML format, README.md) or a new project,
// starts the add-in, shows the ribbon's buttons and the task sheet, and saves the file on close.
// --server URL makes the active profile an online Project Server profile with that address.
using System;
using System.IO;
using System.Windows.Forms;
using MSP = Microsoft.Office.Interop.MSProject;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		Application.EnableVisualStyles();
		var app = new MSP.Application();
		string path = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server")
			{
				app.Profiles.ActiveProfile.Type = MSP.PjProfileType.pjServerProfile;
				app.Profiles.ActiveProfile.ConnectionState = MSP.PjProfileConnectionState.pjProfileOnline;
				app.Profiles.ActiveProfile.Server = args[++i];
			}
			else
				path = args[i];
		}
		if (path != null && File.Exists(path))
			app.FileOpen(path);
		else
			app.FileNew();

		var addIn = new ProjectCommunicator.ThisAddIn();
		addIn.Startup(app);
		Application.Run(new HostForm(app, addIn.Ribbon));
		if (path != null)
			app.FileSaveAs(path);
		addIn.Shutdown();
	}
}
