// Stand-in for the SharePoint client object model (Microsoft.SharePoint.Client), holding only the members the project calls.
// ExecuteQuery sends nothing: the stand-in server (ServerFields.xml) answers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Xml.Linq;
using ProjectServer;

namespace Microsoft.SharePoint.Client
{
	public class ClientContext : IDisposable
	{
		/// <summary>The objects passed to Load, filled by the next ExecuteQuery.</summary>
		protected readonly List<object> Loaded = new List<object>();

		public ClientContext(string webFullUrl) { Url = webFullUrl; }

		public string Url { get; }
		public ICredentials Credentials { get; set; }
		public event EventHandler<WebRequestEventArgs> ExecutingWebRequest;

		public void Load(object clientObject) { Loaded.Add(clientObject); }

		/// <summary>An unknown site fails as an unresolved host, wrong credentials as the server's 401.</summary>
		public virtual void ExecuteQuery()
		{
			HttpWebRequest request = WebRequest.CreateHttp(Url.TrimEnd('/') + "/_vti_bin/client.svc/ProcessQuery");
			ExecutingWebRequest?.Invoke(this, new WebRequestEventArgs { WebRequestExecutor = new WebRequestExecutor { WebRequest = request } });
			if (StandInServer.Site(new Uri(Url.TrimEnd('/')), "") == null)
				throw new WebException("The remote name could not be resolved: '" + request.RequestUri.Host + "'", WebExceptionStatus.NameResolutionFailure);
			NetworkCredential credential = Credentials?.GetCredential(request.RequestUri, "Basic");
			XElement user = StandInServer.User;
			if (credential == null || credential.UserName != (string)user.Attribute("Name") || credential.Password != (string)user.Attribute("Password"))
				throw new WebException("The remote server returned an error: (401) Unauthorized.", WebExceptionStatus.ProtocolError);
		}

		public void Dispose() { }
	}

	public class Web { }

	public class WebRequestEventArgs : EventArgs
	{
		public WebRequestExecutor WebRequestExecutor { get; set; }
	}

	public class WebRequestExecutor
	{
		public HttpWebRequest WebRequest { get; set; }
	}

	public class SharePointOnlineCredentials : ICredentials
	{
		readonly NetworkCredential credential;

		public SharePointOnlineCredentials(string username, SecureString password) { credential = new NetworkCredential(username, password); }

		public NetworkCredential GetCredential(Uri uri, string authType) => credential;
	}
}
