/*
 * Holds add-in-wide state and helpers around the Microsoft Project application object. Init must
 * run first: it stores that object, picks an English or Russian UI culture, reports startup and
 * loads server field definitions. Unhandled exceptions pass through HandleCommonException, which
 * reverts application state, resets tracing and shows the error unless it is an abort.
 * NiceTextTraceListener writes trace events to a file it opens on first use, each as a header, the
 * message and an indented footer of the enabled trace options.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;
using System.Globalization;
using System.Threading;
using MSP = Microsoft.Office.Interop.MSProject;

using ProjectCommunicator.Settings;

using Galnevik.MSProjectHelper;

namespace ProjectCommunicator
{
	public class PBApp
	{
		public const string Name = "PlanBridge";

		public const int CultureIdEn = 1033;
		public const int CultureIdRu = 1049;

		static MSP.Application mspApp;
		public static MSP.Application MSPApp
		{
			get { return mspApp; }
		}

		static int cultureId;
		public static int CultureId
		{
			get { return cultureId; }
		}

		private PBApp() { }

		public static string Folder
		{
			// CodeBase is a URI, so its path is unescaped (for example %20 back to a space) before
			// the directory is taken; the result always ends with a separator, ready for file
			// names to be appended.
			get {
				string codeBase = Assembly.GetExecutingAssembly().CodeBase;
				UriBuilder uri = new UriBuilder(codeBase);
				string path = Uri.UnescapeDataString(uri.Path);
				return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
			}
		}

		public static string Version
		{
			get
			{
				// Reads the file version of the calling assembly, not this one, and drops the
				// revision part, giving for example "2.4.17".
				var ver = FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location);
				return ver.FileMajorPart + "." + ver.FileMinorPart + "." + ver.FileBuildPart;
			}
		}

		public static void Init( MSP.Application mspApp )
		{
			PBApp.mspApp = mspApp;
			
			// English is the default and is kept if the field-name lookup below throws.
			cultureId = CultureIdEn;
			try
			{
				// The UI language of Project is inferred from the localized name of the task
				// Duration field: a Russian name switches the add-in to Russian.
				cultureId = mspApp.FieldConstantToFieldName(MSP.PjField.pjTaskDuration) == "Длительность" ? CultureIdRu : cultureId;
			}
			catch { }
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureId);

			WebInformer.ReportStart();
			
			LoadServerSettings();
		}

		public static void HandleCommonException( Exception e )
		{
			try
			{
				// Failures while reverting are swallowed so that the error dialog is still shown.
				AppStateManager.RevertAll();
			}
			catch
			{ /* cube collapse may be in progress */ }

			Trace.Flush();
			// Resets indentation that an interrupted operation may have left raised.
			Trace.IndentLevel = 0;

			if (!(e is AbortOperationException))
				ShowException( e );
		}

        public static void HandleThreadException( object sender, ThreadExceptionEventArgs e )
		{
			HandleCommonException( e.Exception );
		}

		public static void ShowException( Exception ex )
		{
			WebInformer.ReportError( ex.ToString() );

			FrmErrorMessage em = new FrmErrorMessage( TxtGeneral.Error, ex );
			em.ShowDialog();
		}

		public static void ShowWarning( string message, Exception ex = null )
		{
			MessageBox.Show(
				message + (ex == null ? string.Empty : "\n\n" + ex.Message),
				Name, MessageBoxButtons.OK, MessageBoxIcon.Warning
			);
		}

		internal static void LoadServerSettings()
		{
			// Field loading only happens for a server profile that is currently online; otherwise
			// nothing is loaded and no message is shown.
			if (MSPApp.Profiles.ActiveProfile != null &&
					MSPApp.Profiles.ActiveProfile.Type == MSP.PjProfileType.pjServerProfile &&
					MSPApp.Profiles.ActiveProfile.ConnectionState == MSP.PjProfileConnectionState.pjProfileOnline )
			{
				string server = MSPApp.Profiles.ActiveProfile.Server;

				if (!ApplicationHelper.LoadServerFields(server))
				{
					// When the server fields cannot be loaded, the Project Online credentials from
					// the main settings are tried, but only if those settings loaded and are
					// enabled.
					ProjectOnlineSettings projOnline = MainSettingsManager.Settings.ProjectOnline;

					if (MainSettingsManager.LoadedOk && projOnline.Enabled)
					{
						bool loaded = ApplicationHelper.LoadOnlineFields(MSPApp, server,
							projOnline.Username, projOnline.Password);

						if (!loaded)
							MessageBox.Show(
								"Unable to load fields from Project Online. Please check Project Online authentication credentials.", Name,
								MessageBoxButtons.OK, MessageBoxIcon.Warning
							);
					}
					else
						MessageBox.Show( TxtGeneral.UnableToConnectProjectServer, Name,
							MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
		}

		internal static void FixWindowLocation( Form f )
		{
			try
			{
				Rectangle rScreenBounds = Screen.FromControl(f).Bounds;
				
				// Pulls a form that lies off-screen back inside the bounds: on a screen whose
				// right edge is 1920, a Left of 1900 exceeds 1880 and becomes 1840.
				if (f.Left > rScreenBounds.Right - 40)
					f.Left = rScreenBounds.Right - 80;
				if (f.Left < rScreenBounds.Left)
					f.Left = rScreenBounds.Left + 20;
				if (f.Top > rScreenBounds.Bottom - 60)
					f.Top = rScreenBounds.Bottom - 80;
				if (f.Top < rScreenBounds.Top)
					f.Top = rScreenBounds.Top + 20;
			}
			catch { }
		}
	}

	public class NiceTextTraceListener : TextWriterTraceListener
	{
		private string fileName;

		public NiceTextTraceListener( string fileName, string name )
			: base( fileName, name )
		{
			this.fileName = fileName;
		}

		public override void WriteLine( string message )
		{
			// The file is opened on first write; if it cannot be opened the line is silently
			// dropped.
			if (!EnsureWriter())
				return;

			if (NeedIndent)
				WriteIndent();

			try
			{
				Writer.WriteLine(message);
				// Set after each line so that the next line starts with the current indent.
				NeedIndent = true;
			}
			catch ( ObjectDisposedException ) { }
		}

		[ComVisible( false )]
		public override void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message )
		{
			if (Filter != null && !Filter.ShouldTrace( eventCache, source, eventType, id, message, null, null, null ))
				return;
			
			WriteHeader( eventCache, source, eventType, id );
			WriteLine( message );
			WriteFooter( eventCache );
		}

		[ComVisible( false )]
		public override void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args )
		{
			if (Filter != null && !Filter.ShouldTrace( eventCache, source, eventType, id, format, args, null, null ))
				return;

			WriteHeader( eventCache, source, eventType, id );

			// Without arguments the format string is written unchanged, so braces in it do not
			// cause a formatting error.
			if (args != null)
				WriteLine( string.Format( CultureInfo.InvariantCulture, format, args ) );
			else
				WriteLine( format );

			WriteFooter( eventCache );
		}

		private static System.Text.Encoding GetEncodingWithFallback( System.Text.Encoding encoding )
		{
			// Clone it and set the fallback property...
			System.Text.Encoding fallbackEncoding = ( System.Text.Encoding )encoding.Clone();

			fallbackEncoding.EncoderFallback = System.Text.EncoderFallback.ReplacementFallback;
			fallbackEncoding.DecoderFallback = System.Text.DecoderFallback.ReplacementFallback;

			return fallbackEncoding;
		}

		void WriteHeader( TraceEventCache eventCache, string source, TraceEventType eventType, int id )
		{
			if (IsEnabled( TraceOptions.DateTime ))
				Write( eventCache.DateTime.ToString( "o", CultureInfo.InvariantCulture ) + " " );

			// Produces, for example, "Sync #5 [Error] : ", with the id after the source and the
			// event type in brackets.
			Write( string.Format( CultureInfo.InvariantCulture, "{0} #{2} [{1}] : ",
				source, eventType.ToString(), id.ToString( CultureInfo.InvariantCulture ) ) );
		}

		private bool EnsureWriter()
		{
			bool writerAvailable = true;

			if (Writer == null)
			{
				writerAvailable = false;

				if (fileName == null)
					return writerAvailable;

				// UTF-8 without a byte order mark, since the file is opened for appending.
				System.Text.Encoding encoding = GetEncodingWithFallback( new System.Text.UTF8Encoding( false ) );
				string fullPath = Path.GetFullPath( fileName );
				string fullDir = Path.GetDirectoryName(fullPath);
				string justFile = Path.GetFileName(fullPath);

				// StreamWriter may fail because of file being in use, etc.
				// Handle the exceptions and retry once with generated file name
				for (int i = 0; i < 2; ++i)
				{
					try
					{
						Writer = new StreamWriter( fullPath, true, encoding, 4096 );
						writerAvailable = true;
					}
					catch (IOException)
					{
						// An IOException, such as the file being locked, leads to one retry with a
						// GUID prefixed to the file name; other exceptions end the attempts at
						// once.
						justFile = Guid.NewGuid().ToString() + justFile;
						fullPath = Path.Combine(fullDir, justFile);
						continue;
					}
					catch (UnauthorizedAccessException) { }
					catch (Exception) { }
					break;
				}

				if (!writerAvailable)
					fileName = null;
			}

			return writerAvailable;
		}

		void WriteFooter( TraceEventCache eventCache )
		{
			// Footer lines go one indent level deeper than the header and message, and are written
			// only for options enabled in TraceOutputOptions.
			if (eventCache == null)
				return;

			IndentLevel++;
			if (IsEnabled( TraceOptions.ProcessId ))
				WriteLine( "ProcessId=" + eventCache.ProcessId );

			if (IsEnabled( TraceOptions.LogicalOperationStack ))
			{
				Write( "LogicalOperationStack=" );
				Stack operationStack = eventCache.LogicalOperationStack;
				bool first = true;

				foreach (object o in operationStack)
				{
					if (!first)
						Write( ", " );
					else
						first = false;

					Write( o.ToString() );
				}
				WriteLine( string.Empty );
			}
			if (IsEnabled( TraceOptions.ThreadId ))
				WriteLine( "ThreadId=" + eventCache.ThreadId );

			if (IsEnabled( TraceOptions.Timestamp ))
				WriteLine( "Timestamp=" + eventCache.Timestamp );

			if (IsEnabled( TraceOptions.Callstack ))
				WriteLine( "Callstack=" + eventCache.Callstack );

			IndentLevel--;
		}

		bool IsEnabled( TraceOptions opts )
		{
			// True when any bit of the given option is set in TraceOutputOptions.
			return (opts & TraceOutputOptions) != 0;
		}
	}
}
