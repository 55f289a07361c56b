// Stand-in for ComponentOwl's BetterListViewGroup, wrapping a WinForms ListViewGroup; holds only the members the project calls.
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public class BetterListViewGroup
	{
		private readonly ListViewGroup group;

		internal BetterListViewGroup(ListViewGroup group)
		{
			this.group = group;
		}

		public ListView.ListViewItemCollection Items
		{
			get { return group.Items; }
		}
	}
}
