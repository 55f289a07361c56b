using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentOwl.BetterListView;

namespace ProjectCommunicator.Utilities
{
	/// <summary>
	/// Fills a list view from a binding list: one column per bound property, items grouped by the
	/// value of one property, each item keeping its object so SelectedValues returns it.
	/// </summary>
	public class GridViewManager
	{
		private BetterListView listView;
		private System.Collections.IList list;
		private PropertyDescriptorCollection properties;
		private string groupBy;
		private CustomColumnInfo[] columns;

		public GridViewManager(BetterListView listView)
		{
			this.listView = listView;
		}

		public void InitGrid<T>(BindingList<T> list, string groupByProperty, CustomColumnInfo[] columns)
		{
			this.list = list;
			properties = TypeDescriptor.GetProperties(typeof(T));
			groupBy = groupByProperty;
			this.columns = Array.FindAll(columns, c => c.Visible);
			foreach (CustomColumnInfo column in this.columns)
				listView.Columns.Add(column.HeaderText, 120);
			GroupListViewItems();
		}

		/// <summary>
		/// Rebuilds all items and groups from the list; the caller wraps it in BeginUpdate/EndUpdate.
		/// </summary>
		public void GroupListViewItems()
		{
			listView.Items.Clear();
			listView.Groups.Clear();
			foreach (object row in list)
			{
				string key = Convert.ToString(properties[groupBy].GetValue(row));
				ListViewGroup group = listView.Groups[key] ?? listView.Groups.Add(key, key);
				BetterListViewItem item = new BetterListViewItem();
				item.Tag = row;
				for (int i = 0; i < columns.Length; i++)
				{
					object value = properties[columns[i].PropertyName].GetValue(row);
					// A date not set yet shows as an empty cell.
					string text = value is DateTime && (DateTime)value == DateTime.MinValue ? string.Empty : Convert.ToString(value);
					if (i == 0)
						item.Text = text;
					else
						item.SubItems.Add(text);
				}
				group.Items.Add(item);
				listView.Items.Add(item);
			}
		}
	}
}
