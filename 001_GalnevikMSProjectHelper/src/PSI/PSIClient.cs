/*
 * Talks to the Project Server Interface web services through one NTLM-authenticated HTTP binding
 * and one endpoint, both built once in the constructor. It hands out cached service clients on
 * demand. Each ConnectSvc method creates its client lazily and replaces it whenever it is not
 * open, so an instance is reused only while it stays open. The custom-field readers go through the
 * custom-fields client and turn server rows into CustomFieldInfo objects, either one field by name
 * or all fields of an entity. Dispose closes or aborts each cached client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Security.Principal;

using Microsoft.Office.Project.Server.Library;

namespace Galnevik.MSProjectHelper.PSI
{
	/// <summary>
	/// PSI 4.0.0.0
	/// </summary>
	public class PSIClient : IDisposable
	{
		public enum TaskTypeEnum
		{
			FixedUnits = 0,
			FixedDuration = 1,
			FixedWork = 2
		}

		public const int DurUnitsInHour = 600;
		public const int WorkUnitsInHour = 60000;

		/// <summary>
		/// Binding and address are shared by every service client, so all services reach the same
		/// endpoint.
		/// </summary>
		System.ServiceModel.BasicHttpBinding binding;
		EndpointAddress address;
		SvcProject.ProjectClient projectClient;
		SvcResource.ResourceClient resourceClient;
		SvcCustomFields.CustomFieldsClient cfldClient;
		SvcLookupTable.LookupTableClient lookupClient;
		SvcQueueSystem.QueueSystemClient queueClient;
		SvcSecurity.SecurityClient securityClient;

		private bool disposed = false;

		/// <summary>
		/// The URL scheme picks the security mode: https gets full transport security, and anything
		/// else sends NTLM credentials over HTTP without encrypting it. An invalid or relative URL
		/// makes the Uri constructor throw.
		/// </summary>
		public PSIClient(string pwaUrl)
		{
			Uri addressUri = new Uri(pwaUrl);
			if (addressUri.Scheme.Equals(Uri.UriSchemeHttps))
			{
				binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			}
			else
			{
				binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			}
			binding.Name = "basicHttpConf";
			// There is no send timeout, and a 500,000,000 limit applies to both received message
			// size and name-table characters, so large datasets are not cut off.
			binding.SendTimeout = TimeSpan.MaxValue;
			binding.MaxReceivedMessageSize = 500000000;
			binding.ReaderQuotas.MaxNameTableCharCount = 500000000;
			binding.MessageEncoding = WSMessageEncoding.Text;
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
			// Trailing slashes are trimmed before the service path is appended, so a URL given
			// with or without a final slash yields the same endpoint.
			address = new EndpointAddress(pwaUrl.TrimEnd(new char[] { '/' }) + "/_vti_bin/PSI/ProjectServer.svc");
		}

		/// <summary>
		/// The finalizer passes false, so it only marks the object disposed and never touches the
		/// managed clients.
		/// </summary>
		~PSIClient()
		{
			Dispose(false);
		}

		/// <summary>
		/// Any exception from the current-user call, whether network, authentication or service,
		/// yields false instead of propagating.
		/// </summary>
		public bool CheckConnection()
		{
			try
			{
				ConnectSvcResource().GetCurrentUserUid();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Keeps the cached client only while it is Opened; when it is null, Created, Faulted or
		/// Closed, a new client is built on the shared binding with impersonation and NTLM allowed.
		/// A new client stays Created until its first call opens it, so calling this twice before
		/// then builds a second one. The other ConnectSvc methods follow the same rule.
		/// </summary>
		public SvcProject.ProjectClient ConnectSvcProject()
		{
			if (projectClient == null || projectClient.State != CommunicationState.Opened)
			{
				projectClient = new SvcProject.ProjectClient(binding, address);
				projectClient.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
				projectClient.ChannelFactory.Credentials.Windows.AllowNtlm = true;
			}
			return projectClient;
		}

		public SvcResource.ResourceClient ConnectSvcResource()
		{
			if (resourceClient == null || resourceClient.State != CommunicationState.Opened)
			{
				resourceClient = new SvcResource.ResourceClient(binding, address);
				resourceClient.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
				resourceClient.ChannelFactory.Credentials.Windows.AllowNtlm = true;
			}
			return resourceClient;
		}

		public SvcCustomFields.CustomFieldsClient ConnectSvcCustomFields()
		{
			if (cfldClient == null || cfldClient.State != CommunicationState.Opened)
			{
				cfldClient = new SvcCustomFields.CustomFieldsClient(binding, address);
				cfldClient.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
				cfldClient.ChannelFactory.Credentials.Windows.AllowNtlm = true;
			}

			return cfldClient;
		}

		public SvcLookupTable.LookupTableClient ConnectSvcLookupTable()
		{
			if (lookupClient == null || lookupClient.State != CommunicationState.Opened)
			{
				lookupClient = new SvcLookupTable.LookupTableClient(binding, address);
				lookupClient.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
				lookupClient.ChannelFactory.Credentials.Windows.AllowNtlm = true;
			}

			return lookupClient;
		}

		public SvcQueueSystem.QueueSystemClient ConnectSvcQueueSystem()
		{
			if (queueClient == null || queueClient.State != CommunicationState.Opened)
			{
				queueClient = new SvcQueueSystem.QueueSystemClient(binding, address);
				queueClient.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
				queueClient.ChannelFactory.Credentials.Windows.AllowNtlm = true;
			}

			return queueClient;
		}

		public SvcSecurity.SecurityClient ConnectSvcSecurity()
		{
			if (securityClient == null || securityClient.State != CommunicationState.Opened)
			{
				securityClient = new SvcSecurity.SecurityClient(binding, address);
				securityClient.ChannelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
				securityClient.ChannelFactory.Credentials.Windows.AllowNtlm = true;
			}

			return securityClient;
		}

		/// <summary>
		/// Finds a project-level enterprise custom field by its exact name and returns null when
		/// none matches.
		/// </summary>
		public CustomFieldInfo GetProjectCustomFieldInfo(string fieldName)
		{
			Guid entityUid = new Guid(EntityCollection.Entities.ProjectEntity.UniqueId);
			return getEnterpriseCustomFieldInfo(fieldName, entityUid);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public IEnumerable<CustomFieldInfo> GetTaskEnterpriseCustomFields()
		{
			Guid entityUid = new Guid(EntityCollection.Entities.TaskEntity.UniqueId);
			return getEnterpriseCustomFields(entityUid);
		}

		public IEnumerable<CustomFieldInfo> GetResourceEnterpriseCustomFields()
		{
			Guid entityUid = new Guid(EntityCollection.Entities.ResourceEntity.UniqueId);
			return getEnterpriseCustomFields(entityUid);
		}

		/// <summary>
		/// The flag makes repeated calls harmless, and only the explicit path touches the clients.
		/// A faulted client is aborted because Close on a faulted WCF channel throws; other clients
		/// are closed, and those already Closed are skipped.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					if (projectClient != null && projectClient.State != CommunicationState.Closed)
					{
						if (projectClient.State == CommunicationState.Faulted) projectClient.Abort(); else projectClient.Close();
					}
					if (resourceClient != null && resourceClient.State != CommunicationState.Closed)
					{
						if (resourceClient.State == CommunicationState.Faulted) resourceClient.Abort(); else resourceClient.Close();
					}
					if (cfldClient != null && cfldClient.State != CommunicationState.Closed)
					{
						if (cfldClient.State == CommunicationState.Faulted) cfldClient.Abort(); else cfldClient.Close();
					}
					if (lookupClient != null && lookupClient.State != CommunicationState.Closed)
					{
						if (lookupClient.State == CommunicationState.Faulted) lookupClient.Abort(); else lookupClient.Close();
					}
					if (queueClient != null && queueClient.State != CommunicationState.Closed)
					{
						if (queueClient.State == CommunicationState.Faulted) queueClient.Abort(); else queueClient.Close();
					}
					if (securityClient != null && securityClient.State != CommunicationState.Closed)
					{
						if (securityClient.State == CommunicationState.Faulted) securityClient.Abort(); else securityClient.Close();
					}
				}
				// Note disposing has been done.
				disposed = true;
			}
		}

		private CustomFieldInfo getEnterpriseCustomFieldInfo(string fieldName, Guid entityUid)
		{
			CustomFieldInfo cfldInfo = null;

			// Called only to refresh the cfldClient field, which the next line reads directly.
			ConnectSvcCustomFields();
			var cfldDS = cfldClient.ReadCustomFieldsByEntity(entityUid);
			// The name match is exact and case-sensitive and takes the first hit; Id is not set on
			// this path, so it stays 0.
			var cfldRow = cfldDS.CustomFields.FirstOrDefault(f => f.MD_PROP_NAME == fieldName);
			if (cfldRow != null)
			{
				// A null lookup-table column becomes Guid.Empty, so callers must test against
				// Guid.Empty rather than null.
				cfldInfo = new CustomFieldInfo
				{
					Name = cfldRow.MD_PROP_NAME,
					Uid = cfldRow.MD_PROP_UID,
					Type = (CustomField.Type)cfldRow.MD_PROP_TYPE_ENUM,
					LookupTableUid = !cfldRow.IsMD_LOOKUP_TABLE_UIDNull() ? cfldRow.MD_LOOKUP_TABLE_UID : Guid.Empty
				};
			}
			return cfldInfo;
		}

		private IEnumerable<CustomFieldInfo> getEnterpriseCustomFields(Guid entityUid)
		{
			ConnectSvcCustomFields();
			// The server call runs here, eagerly; only the projection below is deferred.
			var cfldDS = cfldClient.ReadCustomFieldsByEntity(entityUid);
			var cfldRows = cfldDS.CustomFields;
			
			// Deferred query: rows are converted on each enumeration, so enumerating twice yields
			// two separate sets of CustomFieldInfo objects over the same dataset.
			return from cfldRow in cfldRows
				   select new CustomFieldInfo
				   {
					   Id = cfldRow.MD_PROP_ID,
					   Name = cfldRow.MD_PROP_NAME,
					   Uid = cfldRow.MD_PROP_UID,
					   Type = (CustomField.Type)cfldRow.MD_PROP_TYPE_ENUM,
					   LookupTableUid = !cfldRow.IsMD_LOOKUP_TABLE_UIDNull() ? cfldRow.MD_LOOKUP_TABLE_UID : Guid.Empty
				   };
		}
	}
}
