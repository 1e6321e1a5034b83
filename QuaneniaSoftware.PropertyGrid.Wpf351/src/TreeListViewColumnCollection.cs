#define CODE_ANALYSIS

#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
    /// <summary>Represents a collection of <see cref="TreeListViewColumn" /> objects.</summary>
    public class TreeListViewColumnCollection : DeferrableObservableCollection<TreeListViewColumn>
    {
        private PropertyChangedEventHandler onItemPropertyChanged;   // The event handler for the ItemPropertyChanged event.

        /// <summary>Occurs when a property value of an item in the collection changes.</summary>
        [Description("Occurs when a property value of an item in the collection changes")]
        public event PropertyChangedEventHandler ItemPropertyChanged
        {
            add
            {
                PropertyChangedEventHandler  oldHandler;
                PropertyChangedEventHandler  currentHandler = this.onItemPropertyChanged;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.onItemPropertyChanged, newHandler, oldHandler);
                }while (oldHandler != currentHandler);
            }
            remove
            {
                PropertyChangedEventHandler  oldHandler;
                PropertyChangedEventHandler  currentHandler = this.onItemPropertyChanged;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.onItemPropertyChanged, newHandler, oldHandler);
                }while (oldHandler != currentHandler);
            }
        }

        /// <summary>Clears the items in the collection.</summary>
        protected override void ClearItems()
        {
            foreach (TreeListViewColumn item in this)
            {
                item.DetachFromTreeListView();
                item.PropertyChanged -= this.OnItemPropertyChanged;
            }
            base.ClearItems();
        }

        /// <summary>Inserts an item into the collection at the specified index.</summary>
        /// <param name="index">The index at which <paramref name="item" /> should be inserted.</param>
        /// <param name="item">The item to insert.</param>
        protected override void InsertItem(int index, TreeListViewColumn item)
        {
            if ((index < 0) || (index > this.Count)) throw new ArgumentOutOfRangeException("index");
            if (item == null) throw new ArgumentNullException("item");
            if (item.Index != -1) throw new InvalidOperationException("Cannot add a column that has already been added to a collection.");

            // Begin update
            this.BeginUpdate();

            try
            {
                // Insert
                base.InsertItem(index, item);

                // Update indexes
                for (int i = index; i < this.Count; i++)
                {
                    TreeListViewColumn column = this[i];
                    if (column != null) column.Index = i;
                }

                // Update column properties
                item.PropertyChanged += this.OnItemPropertyChanged;
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>Moves an item from one index to another.</summary>
        /// <param name="oldIndex">The zero-based index of the item to move.</param>
        /// <param name="newIndex">The zero-based index to move the item to.</param>
        protected override void MoveItem(int oldIndex, int newIndex)
        {
            if ((oldIndex < 0) || (oldIndex > this.Count)) throw new ArgumentOutOfRangeException("oldIndex");
            if ((newIndex < 0) || (newIndex > this.Count)) throw new ArgumentOutOfRangeException("newIndex");
            if (oldIndex == newIndex) return;

            // Update base
            base.MoveItem(oldIndex, newIndex);

            // Update indexes
            int start = Math.Min(oldIndex, newIndex);
            for (int i = start; i <= Math.Max(oldIndex, newIndex); i++)
            {
                TreeListViewColumn item = this[i];
                if (item != null) item.Index = i;
            }
        }

        /// <summary>Raises the <see cref="ItemPropertyChanged" /> event.</summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">A <see cref="PropertyChangedEventArgs" /> that contains the event data.</param>
        [SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        protected virtual void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = this.onItemPropertyChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>Removes the item at the specified index.</summary>
        /// <param name="index">The index of the item to remove.</param>
        protected override void RemoveItem(int index)
        {
            if ((index < 0) || (index > this.Count)) throw new ArgumentOutOfRangeException("index");

            TreeListViewColumn item = this[index];
            if (item != null)
            {
                // Detach
                item.DetachFromTreeListView();
                item.PropertyChanged -= this.OnItemPropertyChanged;
            }

            // Remove from collection
            base.RemoveItem(index);

            // Update indexes
            for (int i = index; i < this.Count; i++)
            {
                TreeListViewColumn column = this[i];
                if (column != null) column.Index = i;
            }
        }

        /// <summary>Replaces the item at the specified index.</summary>
        /// <param name="index">The zero-based index of the item to replace.</param>
        /// <param name="item">The new item.</param>
        protected override void SetItem(int index, TreeListViewColumn item)
        {
            if ((index < 0) || (index > this.Count)) throw new ArgumentOutOfRangeException("index");
            if (item == null) throw new ArgumentNullException("item");

            TreeListViewColumn oldItem = this[index];
            if (oldItem != null)
            {
                // Detach
                oldItem.DetachFromTreeListView();
                oldItem.PropertyChanged -= this.OnItemPropertyChanged;
            }

            if (item.Index != -1) throw new InvalidOperationException("Cannot add a column that has already been added to a collection.");

            base.SetItem(index, item);
            item.Index = index;
            item.PropertyChanged += this.OnItemPropertyChanged;
        }
    }
}
