// Own type of the tree list view: the cell the row presenter creates for each column.
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a cell of a <see cref="TreeListViewItem"/> row.
	/// </summary>
	public class TreeListViewCell : ContentControl {

		/// <summary>Identifies the <c>IsExpanderVisible</c> dependency property.</summary>
		public static readonly DependencyProperty IsExpanderVisibleProperty = DependencyProperty.Register("IsExpanderVisible", typeof(bool), typeof(TreeListViewCell), new FrameworkPropertyMetadata(false));

		static TreeListViewCell() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewCell), new FrameworkPropertyMetadata(typeof(TreeListViewCell)));
			FocusableProperty.OverrideMetadata(typeof(TreeListViewCell), new FrameworkPropertyMetadata(false));
		}

		/// <summary>Gets or sets whether the cell shows the expander of its row.</summary>
		public bool IsExpanderVisible {
			get { return (bool)GetValue(IsExpanderVisibleProperty); }
			set { SetValue(IsExpanderVisibleProperty, value); }
		}
	}
}
