// Stand-in for the control suite's shared base: an observable collection whose items are logical (and optionally visual) children of its parent.
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows {
	/// <summary>
	/// An observable collection that makes each item a logical child of its parent and, when asked, a visual child too
	/// (if the parent is an <see cref="IVisualParent"/>).
	/// </summary>
	public class LogicalChildrenCollection<T> : ObservableCollection<T> {
		private readonly ILogicalParent parent;
		private readonly bool isVisualParent;

		public LogicalChildrenCollection(ILogicalParent parent) : this(parent, false) {}

		public LogicalChildrenCollection(ILogicalParent parent, bool isVisualParent) {
			// A collection without a parent (null) just holds its items.
			this.parent = parent;
			this.isVisualParent = isVisualParent;
		}

		public T[] ToArray() {
			T[] items = new T[this.Count];
			this.CopyTo(items, 0);
			return items;
		}

		protected override void InsertItem(int index, T item) {
			base.InsertItem(index, item);
			this.Attach(item);
		}

		protected override void RemoveItem(int index) {
			T item = this[index];
			base.RemoveItem(index);
			this.Detach(item);
		}

		protected override void SetItem(int index, T item) {
			T oldItem = this[index];
			base.SetItem(index, item);
			this.Detach(oldItem);
			this.Attach(item);
		}

		protected override void ClearItems() {
			T[] items = this.ToArray();
			base.ClearItems();
			foreach (T item in items)
				this.Detach(item);
		}

		private void Attach(T item) {
			if (item == null || this.parent == null)
				return;
			this.parent.AddLogicalChild(item);
			IVisualParent visualParent = this.parent as IVisualParent;
			Visual visual = item as Visual;
			if (this.isVisualParent && visualParent != null && visual != null)
				visualParent.AddVisualChild(visual);
		}

		private void Detach(T item) {
			if (item == null || this.parent == null)
				return;
			IVisualParent visualParent = this.parent as IVisualParent;
			Visual visual = item as Visual;
			if (this.isVisualParent && visualParent != null && visual != null)
				visualParent.RemoveVisualChild(visual);
			this.parent.RemoveLogicalChild(item);
		}
	}
}
