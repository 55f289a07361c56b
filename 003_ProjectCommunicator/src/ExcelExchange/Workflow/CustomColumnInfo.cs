namespace ProjectCommunicator.Utilities
{
	/// <summary>
	/// One list view column: its header and the name of the item property it shows.
	/// </summary>
	public class CustomColumnInfo
	{
		public string HeaderText;
		public string PropertyName;
		public bool Visible;

		public CustomColumnInfo(string headerText, string propertyName, bool visible)
		{
			HeaderText = headerText;
			PropertyName = propertyName;
			Visible = visible;
		}
	}
}
