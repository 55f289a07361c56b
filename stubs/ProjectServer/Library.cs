// Stand-in for Microsoft.Office.Project.Server.Library, holding only the members the project calls.
namespace Microsoft.Office.Project.Server.Library
{
	public class CustomField
	{
		public enum Type { DATE = 4, DURATION = 6, COST = 9, NUMBER = 15, FLAG = 17, TEXT = 21, FINISHDATE = 27 }
	}

	public class EntityCollection
	{
		public static class Entities
		{
			public static readonly Entity ProjectEntity = new Entity("Project", "3d2fff0d-384c-4661-aaf0-5cf98ff6b6fe");
			public static readonly Entity TaskEntity = new Entity("Task", "e4773f38-a222-4610-aad0-13f689b44905");
			public static readonly Entity ResourceEntity = new Entity("Resource", "f467a4ab-0f4b-48ee-bf05-f2c4a1f69acb");
			internal static readonly Entity[] All = { ProjectEntity, TaskEntity, ResourceEntity };
		}
	}

	public class Entity
	{
		internal Entity(string name, string uniqueId) { Name = name; UniqueId = uniqueId; }
		public string Name { get; }
		public string UniqueId { get; }
	}
}
