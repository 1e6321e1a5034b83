using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Acts as the abstract base class to classes that provide the ability to perform an action against a list.
	/// </summary>
	public abstract class ListModifierActionBase<T> {

		#region Protected Methods
		#region PerformAction

		/// <summary>
		/// When overridden in a derived class, performs the action.
		/// </summary>
		/// <param name="parent">The parent list to modify.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <see langword="null"/>.</exception>
		protected internal abstract void PerformAction(IList<T> parent);
		#endregion

		#endregion
	}

	/// <summary>
	/// Represents a new item added to the list.
	/// </summary>
	[ContentProperty("Item")]
	public class ListModifierActionAdd<T> : ListModifierActionBase<T> {

		#region Fields
		private T item;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionAdd{T}"/> class.
		/// </summary>
		public ListModifierActionAdd() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionAdd{T}"/> class.
		/// </summary>
		/// <param name="item">The item.</param>
		public ListModifierActionAdd(T item) {
			this.Item = item;
		}

		#endregion
		#region Public Properties
		#region Item

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <value>The item.</value>
		public T Item {
			get { return this.item; }
			set { this.item = value; }
		}

		#endregion
		#endregion

		#region Base Overrides
		#region PerformAction

		/// <summary>
		/// When overridden in a derived class, performs the action.
		/// </summary>
		/// <param name="parent">The parent list to modify.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <see langword="null"/>.</exception>
		protected internal override void PerformAction(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("");
			parent.Add(this.Item);
		}
		#endregion
		#endregion

	}

	/// <summary>
	/// Represents a request to clear the list.
	/// </summary>
	public class ListModifierActionClear<T> : ListModifierActionBase<T> {


		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionClear{T}"/> class.
		/// </summary>
		public ListModifierActionClear() {}

		#endregion
		#region Base Overrides
		#region PerformAction

		/// <summary>
		/// When overridden in a derived class, performs the action.
		/// </summary>
		/// <param name="parent">The parent list to modify.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <see langword="null"/>.</exception>
		protected internal override void PerformAction(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("");
			parent.Clear();
		}
		#endregion
		#endregion

	}

	/// <summary>
	/// Represents an item to remove from the list.
	/// </summary>
	[ContentProperty("Item")]
	public class ListModifierActionRemove<T> : ListModifierActionBase<T> {

		#region Fields
		private T item;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionRemove{T}"/> class.
		/// </summary>
		public ListModifierActionRemove() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionRemove{T}"/> class.
		/// </summary>
		/// <param name="item">The item.</param>
		public ListModifierActionRemove(T item) {
			this.Item = item;
		}

		#endregion
		#region Public Properties
		#region Item

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <value>The item.</value>
		public T Item {
			get { return this.item; }
			set { this.item = value; }
		}
		#endregion
		#endregion

		#region Base Overrides
		#region PerformAction

		/// <summary>
		/// When overridden in a derived class, performs the action.
		/// </summary>
		/// <param name="parent">The parent list to modify.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <see langword="null"/>.</exception>
		protected internal override void PerformAction(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("");
			parent.Remove(this.Item);
		}
		#endregion
		#endregion

	}

	/// <summary>
	/// Represents a set operation.
	/// </summary>
	[ContentProperty("Item")]
	public class ListModifierActionSet<T> : ListModifierActionBase<T> {

		#region Fields
		private int index;
		private T item;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionSet{T}"/> class.
		/// </summary>
		public ListModifierActionSet() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionSet{T}"/> class.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public ListModifierActionSet(int index, T item) {
			this.Index = index;
			this.Item = item;
		}

		#endregion
		#region Public Properties
		#region Index

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>The index.</value>
		public int Index {
			get { return this.index; }
			set { this.index = value; }
		}
		#endregion
		#region Item

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <value>The item.</value>
		public T Item {
			get { return this.item; }
			set { this.item = value; }
		}
		#endregion
		#endregion

		#region Base Overrides
		#region PerformAction

		/// <summary>
		/// When overridden in a derived class, performs the action.
		/// </summary>
		/// <param name="parent">The parent list to modify.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <see langword="null"/>.</exception>
		protected internal override void PerformAction(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("");
			parent[this.Index] = this.Item;
		}
		#endregion
		#endregion

	}

}
