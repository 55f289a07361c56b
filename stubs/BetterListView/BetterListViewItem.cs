// Stand-in for ComponentOwl's BetterListViewItem; holds only the members the project calls.
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public class BetterListViewItem : ListViewItem
	{
		/// <summary>
		/// The item's group; one wrapper per ListView group, kept in the group's Tag so groups compare by reference.
		/// </summary>
		public new BetterListViewGroup Group
		{
			get
			{
				ListViewGroup group = base.Group;
				if (group == null)
					return null;
				if (group.Tag == null)
					group.Tag = new BetterListViewGroup(group);
				return (BetterListViewGroup)group.Tag;
			}
		}
	}
}
