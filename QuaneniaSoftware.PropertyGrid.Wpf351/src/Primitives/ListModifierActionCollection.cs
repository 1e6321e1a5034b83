using System;
using System.Collections.Generic;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a collection of items that modify a list.
	/// </summary>
	/// <typeparam name="T">The type of item to which this collection applies.</typeparam>
	public class ListModifierActionCollection<T> : DeferrableObservableCollection<ListModifierActionBase<T>>
	{
		private IList<T> parentList;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionCollection&lt;T&gt;" /> class.
		/// </summary>
		/// <param name="parent">The parent list to be modified.</param>
		public ListModifierActionCollection(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("parent");
			Parent = parent;
		}

		/// <summary>
		/// Removes all of the elements from this list (optional operation).  The list
		/// will be empty after this call returns.
		/// </summary>
		protected override void ClearItems() {
		}
		
		/// <summary>
		/// Inserts the specified item at the specified position in this collection.
		/// </summary>
		/// <param name="index">The index at which the specified item is to be inserted.</param>
		/// <param name="item">The item to be inserted.</param>
		protected override void InsertItem(int index, ListModifierActionBase<T> item) {
			if (item != null)
				item.PerformAction(this.Parent);
		}

		/// <summary>
		/// Removes the element at the specified position in this list.
		/// </summary>
		/// <param name="index">The index at which the specified item existed in this collection.</param>
		protected override void RemoveItem(int index) {
			// Do nothing
		}
		
		/// <summary>
		/// Gets the parent <see cref="IList&lt;T&gt;" /> whose items exist in this collection.
		/// </summary>
		/// <value>An <see cref="IList&lt;T&gt;" /> instance.</value>
		public IList<T> Parent {
			get { return parentList; }
			private set { parentList = value; }
		}

		/// <summary>
		/// Replaces the element at the specified position in in this collection.
		/// </summary>
		/// <param name="index">The index at which to put the specified item.</param>
		/// <param name="item">The item to be stored at the specified position.</param>
		protected override void SetItem(int index, ListModifierActionBase<T> item) {
			if (item != null)
				item.PerformAction(this.Parent);
		}

	}
}
