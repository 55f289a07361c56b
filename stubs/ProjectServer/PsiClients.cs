// Stand-in for the Project Server PSI service proxies (Svc* namespaces), holding only the members the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.Office.Project.Server.Library;
using ProjectServer;

namespace SvcProject
{
	public class ProjectClient : PsiClientBase
	{
		public ProjectClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
	}
}

namespace SvcResource
{
	public class ResourceClient : PsiClientBase
	{
		public ResourceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

		/// <summary>
		/// Returns the Uid of StandInServer.User after Connect instead of asking the PSI service
		/// for the signed-in user.
		/// </summary>
		public Guid GetCurrentUserUid()
		{
			Connect();
			return (Guid)StandInServer.User.Attribute("Uid");
		}
	}
}

namespace SvcCustomFields
{
	public class CustomFieldsClient : PsiClientBase
	{
		public CustomFieldsClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

		public CustomFieldDataSet ReadCustomFieldsByEntity(Guid entityUid)
		{
			Connect();
			var ds = new CustomFieldDataSet();
			string entity = EntityCollection.Entities.All.FirstOrDefault(e => new Guid(e.UniqueId) == entityUid)?.Name;
			if (entity != null)
				ds.CustomFields.AddRange(StandInServer.Fields(StandInServer.Site(Endpoint.Address.Uri, "/_vti_bin/PSI/ProjectServer.svc"), entity).Select(f => new CustomFieldDataSet.CustomFieldsRow
				{
					MD_PROP_ID = (int)f.Attribute("Id"),
					MD_PROP_NAME = (string)f.Attribute("Name"),
					MD_PROP_UID = (Guid)f.Attribute("Uid"),
					MD_PROP_TYPE_ENUM = (byte)StandInServer.Type(f),
					lookupTableUid = (Guid?)f.Attribute("LookupTable")
				}));
			return ds;
		}
	}

	public class CustomFieldDataSet
	{
		public List<CustomFieldsRow> CustomFields { get; } = new List<CustomFieldsRow>();

		public class CustomFieldsRow
		{
			internal Guid? lookupTableUid;
			public int MD_PROP_ID { get; set; }
			public string MD_PROP_NAME { get; set; }
			public Guid MD_PROP_UID { get; set; }
			public byte MD_PROP_TYPE_ENUM { get; set; }
			/// <summary>
			/// Reading this when no lookup table is set throws InvalidOperationException here,
			/// where a typed DataSet row throws StrongTypingException.
			/// </summary>
			public Guid MD_LOOKUP_TABLE_UID => lookupTableUid.Value;
			public bool IsMD_LOOKUP_TABLE_UIDNull() => lookupTableUid == null;
		}
	}
}

namespace SvcLookupTable
{
	public class LookupTableClient : PsiClientBase
	{
		public LookupTableClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
	}
}

namespace SvcQueueSystem
{
	public class QueueSystemClient : PsiClientBase
	{
		public QueueSystemClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
	}
}

namespace SvcSecurity
{
	public class SecurityClient : PsiClientBase
	{
		public SecurityClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
	}
}
