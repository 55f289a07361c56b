// Stand-in for ComponentOwl's BetterListView, built on the WinForms ListView with groups; holds only the members the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public class BetterListView : ListView, ISupportInitialize
	{
		public event EventHandler<BetterListViewSelectedItemsChangedEventArgs> SelectedItemsChanged;

		public BetterListView()
		{
			View = View.Details;
			FullRowSelect = true;
		}

		public new List<BetterListViewItem> SelectedItems
		{
			get { return base.SelectedItems.Cast<BetterListViewItem>().ToList(); }
		}

		/// <summary>
		/// The data objects bound to the selected items (kept in each item's Tag).
		/// </summary>
		public List<object> SelectedValues
		{
			get { return SelectedItems.ConvertAll(i => i.Tag); }
		}

		public void BeginInit() { BeginUpdate(); }

		public void EndInit() { EndUpdate(); }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			SelectedItemsChanged?.Invoke(this, new BetterListViewSelectedItemsChangedEventArgs());
		}
	}
}
