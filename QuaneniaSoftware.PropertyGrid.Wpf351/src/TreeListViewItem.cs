// Own type of the tree list view: the row container TreeListView creates.
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Represents a row of a <see cref="TreeListView"/>.
	/// </summary>
	public class TreeListViewItem : TreeViewItem {

		static TreeListViewItem() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewItem), new FrameworkPropertyMetadata(typeof(TreeListViewItem)));
		}

		/// <summary>Creates the element that is used to display a child item.</summary>
		protected override DependencyObject GetContainerForItemOverride() {
			return new TreeListViewItem();
		}

		/// <summary>Returns whether the item is its own container.</summary>
		protected override bool IsItemItsOwnContainerOverride(object item) {
			return (item is TreeListViewItem);
		}
	}
}
