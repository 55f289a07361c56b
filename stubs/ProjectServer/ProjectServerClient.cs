// Stand-in for the Project client object model (Microsoft.ProjectServer.Client), holding only the members the project calls.
// Its context is named ClientContext, as the project's alias names it.
using System.Collections.Generic;
using System.Linq;
using ProjectServer;

namespace Microsoft.ProjectServer.Client
{
	public class ClientContext : Microsoft.SharePoint.Client.ClientContext
	{
		public ClientContext(string url) : base(url) { }

		/// <summary>The enterprise custom fields, filled by ExecuteQuery once loaded.</summary>
		public List<CustomField> CustomFields { get; } = new List<CustomField>();

		public override void ExecuteQuery()
		{
			base.ExecuteQuery();
			if (Loaded.Contains(CustomFields))
			{
				CustomFields.Clear();
				CustomFields.AddRange(StandInServer.Fields(StandInServer.Site(new System.Uri(Url.TrimEnd('/')), ""), null).Select(f => new CustomField
				{
					Id = (int)f.Attribute("Id"),
					Name = (string)f.Attribute("Name"),
					FieldType = StandInServer.Type(f),
					EntityType = new EntityType { Name = (string)f.Attribute("Entity") }
				}));
			}
			Loaded.Clear();
		}
	}

	public class CustomField
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public Microsoft.Office.Project.Server.Library.CustomField.Type FieldType { get; set; }
		public EntityType EntityType { get; set; }
	}

	public class EntityType
	{
		public string Name { get; set; }
	}
}
