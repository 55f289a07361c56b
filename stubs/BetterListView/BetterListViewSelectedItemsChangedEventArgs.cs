// Stand-in for ComponentOwl's BetterListViewSelectedItemsChangedEventArgs; the project only receives it.
using System;

namespace ComponentOwl.BetterListView
{
	public class BetterListViewSelectedItemsChangedEventArgs : EventArgs
	{
	}
}
