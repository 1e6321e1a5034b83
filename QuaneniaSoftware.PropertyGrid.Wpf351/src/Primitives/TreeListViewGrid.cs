/*
 * Keeps a Grid's column definitions in step with the TreeListView column collection attached to
 * it. When the Columns value on this grid is replaced, the static callback moves the
 * collection-changed subscription from the old collection to the new one and rebuilds. Later
 * additions or removals within the current collection rebuild again through the instance handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Specialized;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	#region TreeListViewGrid

	/// <summary>
	/// Represents a grid that may be used to layout columns.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewGrid : Grid
	{

		// Static
		static TreeListViewGrid()
		{
			TreeListView.ColumnsProperty.OverrideMetadata(typeof(TreeListViewGrid), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnColumnsChanged)));
		}

		// Properties
		protected TreeListViewColumnCollection Columns
		{
			get { return TreeListView.GetColumns(this); }
		}

		// Methods
		private void OnColumnsChanged(Object sender, NotifyCollectionChangedEventArgs e)
		{
			this.UpdateColumnDefinitions();
		}

		private static void OnColumnsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			TreeListViewGrid grid = o as TreeListViewGrid;
			if (grid == null)
				return;
			TreeListViewColumnCollection oldValue = e.OldValue as TreeListViewColumnCollection;
			// Detaching from the old collection stops its later edits from rebuilding this grid
			// after it was replaced.
			if (oldValue != null) oldValue.CollectionChanged -= grid.OnColumnsChanged;
			TreeListViewColumnCollection newValue = e.NewValue as TreeListViewColumnCollection;
			if (newValue != null) newValue.CollectionChanged += grid.OnColumnsChanged;
			grid.UpdateColumnDefinitions();
		}

		private void UpdateColumnDefinitions()
		{
			// Rebuilds from scratch, so a null collection leaves no columns; otherwise each column
			// supplies its own definition in collection order.
			this.ColumnDefinitions.Clear();
			if (this.Columns != null)
			{
				foreach (TreeListViewColumn column in this.Columns)
					this.ColumnDefinitions.Add(column.GetColumnDefinition());
			}
		}
	}

	#endregion

}
