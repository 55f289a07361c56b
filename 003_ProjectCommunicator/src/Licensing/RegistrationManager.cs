using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using ProjectCommunicator.Settings;

namespace ProjectCommunicator.Licensing
{
	/// <summary>
	/// The copy's registration: identifiers of this machine and installation, and the key the
	/// registration service confirmed. A key counts only on the service's positive answer, at
	/// registration and again at every start.
	/// </summary>
	public class RegistrationManager
	{
		// The registration service stands beside the telemetry service (WebInformer).
		private const string serviceUrl = "http://events.example/api/register";

		private static RegistrationManager instance;

		public static RegistrationManager Instance
		{
			get { return instance ?? (instance = new RegistrationManager()); }
		}

		private RegistrationManager()
		{
			SystemId = hash(Environment.MachineName + Environment.ProcessorCount + Environment.OSVersion);
			InstallationId = hash(Convert.ToBase64String(SystemId) + Environment.UserName + PBApp.Folder);
			if (File.Exists(keyFile))
			{
				RegistrationKey = File.ReadAllBytes(keyFile);
				AppRegistered = confirm(RegistrationKey);
			}
		}

		public byte[] SystemId { get; private set; }
		public byte[] InstallationId { get; private set; }
		/// <summary>The stored key, or null.</summary>
		public byte[] RegistrationKey { get; private set; }
		public bool AppRegistered { get; private set; }

		public bool RemoteDesktop
		{
			get { return SystemInformation.TerminalServerSession; }
		}

		/// <summary>
		/// Asks the registration service about the key; the key is stored only when the service
		/// confirms it.
		/// </summary>
		public bool CheckRegistration( byte[] key )
		{
			AppRegistered = confirm( key );
			if (AppRegistered)
			{
				RegistrationKey = key;
				File.WriteAllBytes( keyFile, key );
			}
			return AppRegistered;
		}

		private static string keyFile
		{
			get { return SettingsStore.SettingsDirectory + "Registration.bin"; }
		}

		private static byte[] hash( string text )
		{
			using (var sha = SHA1.Create())
				return sha.ComputeHash( Encoding.UTF8.GetBytes( text ) );
		}

		/// <summary>
		/// True only when the service answers "OK" for this installation and key; no answer is a
		/// refusal.
		/// </summary>
		private bool confirm( byte[] key )
		{
			try
			{
				var request = (HttpWebRequest)WebRequest.Create( serviceUrl );
				request.Method = "POST";
				request.Timeout = 10000;
				request.ContentType = "application/x-www-form-urlencoded";
				byte[] data = Encoding.ASCII.GetBytes( "instId=" + Uri.EscapeDataString( Convert.ToBase64String( InstallationId ) )
					+ "&key=" + Uri.EscapeDataString( Convert.ToBase64String( key ) ) );
				using (Stream s = request.GetRequestStream())
					s.Write( data, 0, data.Length );
				using (var response = request.GetResponse())
				using (var reader = new StreamReader( response.GetResponseStream() ))
					return reader.ReadToEnd().Trim() == "OK";
			}
			catch
			{
				return false;
			}
		}
	}
}
