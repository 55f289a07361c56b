/*
 * Keeps a bindable view of another BindingList that shows only the items passing an optional
 * predicate, sorted by the items' own ordering. Whenever the source list changes, or a filter is
 * set or removed, the view rebuilds itself from a sorted copy of the source. It then raises a
 * single reset notification instead of one event per item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ProjectCommunicator.ExcelExchange
{
    public class FilteredBindingList<T>:BindingList<T>
    {
        public delegate bool ValidateItem(T item);
        private ValidateItem filter = null;
        private BindingList<T> original = new BindingList<T>();

        /// <summary>
        /// The starting contents copy the source in its own order and unfiltered; sorting and
        /// filtering apply only from the first rebuild onward.
        /// </summary>
        public FilteredBindingList(BindingList<T> original)
        {
            this.original = original;
            this.original.ListChanged += new ListChangedEventHandler(original_ListChanged);
            foreach (T item in original)
            {
                Items.Add(item);
            }

        }

        private void original_ListChanged(object sender, ListChangedEventArgs e)
        {
            RaiseListChangedEvents = false;
            // updateList edits the inner Items collection directly, which raises no events, so
            // ResetBindings afterwards sends bound controls one reset.
            updateList();
            RaiseListChangedEvents = true; 
            ResetBindings();
        
        }

        public ValidateItem Filter
        {
            get { return filter; }
            set
            {
                RaiseListChangedEvents = false;
                filter = value;
                updateList();
                RaiseListChangedEvents = true;
                ResetBindings();
            }
        }

        public void RemoveFilter()
        {
            filter = null;
            updateList();
            ResetBindings();
        }

      
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }


        private void updateList()
        {
            Items.Clear();
            IEnumerable<T> sorted = sort();
            foreach (T item in sorted)
            {
                // A null filter admits every item.
                if ((filter == null) || (filter(item)))
                {
                    Items.Add(item);
                }
            }
        }

        private IEnumerable<T> sort()
        {
            T[] copy = new T[original.Count];
            original.CopyTo(copy, 0);
            // Array.Sort uses the default comparer, so T must be comparable or the sort throws
            // InvalidOperationException.
            Array.Sort(copy);
            return copy;
        }
    }
}
