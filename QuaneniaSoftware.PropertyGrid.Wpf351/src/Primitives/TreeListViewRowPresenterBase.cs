/*
 * Base for an ItemsControl row presenter that regenerates its items whenever the TreeListView
 * column collection attached to it is replaced or edited. The static constructor makes instances
 * non-focusable and keeps them out of the tab order. It also hooks the Columns property, so
 * swapping collections moves the collection-changed subscription and calls UpdateItems, while
 * edits inside the current collection reach UpdateItems through the instance handler. Subclasses
 * decide in UpdateItems how items follow the columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	#region TreeListViewRowPresenterBase

	/// <summary>
	/// Represents a row presenter base that may generate and layout cells based on columns.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class TreeListViewRowPresenterBase : ItemsControl
	{

		// Static
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListViewRowPresenterBase()
		{
			UIElement.FocusableProperty.OverrideMetadata(typeof(TreeListViewRowPresenterBase), new FrameworkPropertyMetadata(false));
			Control.IsTabStopProperty.OverrideMetadata(typeof(TreeListViewRowPresenterBase), new FrameworkPropertyMetadata(false));

			TreeListView.ColumnsProperty.OverrideMetadata(typeof(TreeListViewRowPresenterBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnColumnsChanged)));
		}

		// Properties
		protected TreeListViewColumnCollection Columns
		{
			get { return TreeListView.GetColumns(this); }
		}

		// Methods
		private void OnColumnsChanged(Object sender, NotifyCollectionChangedEventArgs e)
		{
			this.UpdateItems();
		}

		private static void OnColumnsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			TreeListViewRowPresenterBase presenter = o as TreeListViewRowPresenterBase;
			if (presenter == null)
				return;
			TreeListViewColumnCollection oldValue = e.OldValue as TreeListViewColumnCollection;
			// Detaching from the old collection keeps its later edits from reaching this presenter
			// once it has been replaced.
			if (oldValue != null) oldValue.CollectionChanged -= presenter.OnColumnsChanged;
			TreeListViewColumnCollection newValue = e.NewValue as TreeListViewColumnCollection;
			if (newValue != null) newValue.CollectionChanged += presenter.OnColumnsChanged;
			// Runs even when the new value is null, so subclasses must handle a missing column
			// collection.
			presenter.UpdateItems();
		}

		/// <summary>
		/// Update the row presenter's items, if necessary.
		/// </summary>
		protected abstract void UpdateItems();
	}

	#endregion

}
