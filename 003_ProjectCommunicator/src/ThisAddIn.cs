using System;
using System.Diagnostics;
using System.Windows.Forms;
using MSP = Microsoft.Office.Interop.MSProject;

using ProjectCommunicator.Settings;

namespace ProjectCommunicator
{
	/// <summary>
	/// The add-in as the host loads it: Startup with the host's application when the add-in is
	/// loaded, the ribbon read from Ribbon, Shutdown when the host closes.
	/// </summary>
	public class ThisAddIn
	{
		public MainRibbon Ribbon { get; private set; }

		public void Startup( MSP.Application application )
		{
			// The importers look the listener up by name in their static constructors, so it is
			// registered before anything else runs.
			Trace.Listeners.Add( new NiceTextTraceListener( SettingsStore.SettingsDirectory + "PlanBridge.log", "MainListener" )
				{ TraceOutputOptions = TraceOptions.DateTime } );
			Trace.AutoFlush = true;
			System.Windows.Forms.Application.ThreadException += PBApp.HandleThreadException;

			PBApp.Init( application );

			// What the parts need loaded at start; a part that fails to load doesn't stop the others.
			try
			{
				ResColumns.SettingsManager.Load();
			}
			catch (Exception ex)
			{
				PBApp.HandleCommonException( ex );
			}
			try
			{
				ExcelExchange.ExchangeSchemasManager.LoadSchemas();
			}
			catch (Exception ex)
			{
				PBApp.HandleCommonException( ex );
			}

			Ribbon = new MainRibbon();
		}

		public void Shutdown()
		{
			MainSettingsManager.SaveUISettings();
			Trace.Flush();
		}
	}
}
