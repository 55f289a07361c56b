// The stand-in server behind the PSI clients and the client contexts of this folder: it answers from ServerFields.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;
using Microsoft.Office.Project.Server.Library;

namespace ProjectServer
{
	internal static class StandInServer
	{
		static readonly XElement data = XElement.Load(typeof(StandInServer).Assembly.GetManifestResourceStream("ServerFields.xml"));

		internal static XElement User => data.Element("User");

		/// <summary>The site whose address followed by path is uri, or null.</summary>
		internal static XElement Site(Uri uri, string path) =>
			data.Elements("Site").FirstOrDefault(s => new Uri(((string)s.Attribute("Url")).TrimEnd('/') + path) == uri);

		/// <summary>The fields a site holds of one entity (Task, Resource), or of all when entity is null.</summary>
		internal static IEnumerable<XElement> Fields(XElement site, string entity) =>
			site.Elements("Field").Where(f => entity == null || (string)f.Attribute("Entity") == entity);

		internal static CustomField.Type Type(XElement field) =>
			(CustomField.Type)Enum.Parse(typeof(CustomField.Type), (string)field.Attribute("Type"));
	}

	/// <summary>WCF needs one operation on a contract; the calls never go through it.</summary>
	[ServiceContract]
	public interface IPsiService
	{
		[OperationContract]
		Guid GetCurrentUserUid();
	}

	/// <summary>Base of the Svc* clients: a WCF client whose calls the stand-in server answers.</summary>
	public abstract class PsiClientBase : ClientBase<IPsiService>
	{
		protected PsiClientBase(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

		/// <summary>Fails as WCF does when nothing listens at the address; otherwise opens the client, as a first call does.</summary>
		protected void Connect()
		{
			XElement site = StandInServer.Site(Endpoint.Address.Uri, "/_vti_bin/PSI/ProjectServer.svc");
			if (site == null || !(bool)site.Attribute("Psi"))
				throw new EndpointNotFoundException("There was no endpoint listening at " + Endpoint.Address.Uri + " that could accept the message.");
			if (State == CommunicationState.Created)
				Open();
		}
	}
}
