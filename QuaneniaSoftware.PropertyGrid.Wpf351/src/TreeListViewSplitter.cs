// Own type of the tree list view: the column splitter the row presenters create.
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Represents a splitter that resizes the columns of a <see cref="TreeListView"/>.
	/// </summary>
	public class TreeListViewSplitter : GridSplitter {

		/// <summary>Identifies the <c>IsInHeader</c> dependency property.</summary>
		public static readonly DependencyProperty IsInHeaderProperty = DependencyProperty.Register("IsInHeader", typeof(bool), typeof(TreeListViewSplitter), new FrameworkPropertyMetadata(false));

		static TreeListViewSplitter() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewSplitter), new FrameworkPropertyMetadata(typeof(TreeListViewSplitter)));
		}

		/// <summary>Gets or sets whether the splitter is in the header row.</summary>
		public bool IsInHeader {
			get { return (bool)GetValue(IsInHeaderProperty); }
			set { SetValue(IsInHeaderProperty, value); }
		}
	}
}
