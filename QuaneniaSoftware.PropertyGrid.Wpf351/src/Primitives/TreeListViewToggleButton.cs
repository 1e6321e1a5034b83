using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a toggle button control that can be used in place of the
	/// built-in <see cref="TreeListView"/> expand/collapse element.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewToggleButton : ToggleButton {

		/// <summary>
		/// Identifies the <see cref="TreeListViewToggleButton.IsAutoIndentationEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsAutoIndentationEnabledProperty;

		/// <summary>
		/// Static constructor for the <see cref="TreeListViewToggleButton"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListViewToggleButton() {
			IsAutoIndentationEnabledProperty = DependencyProperty.Register("IsAutoIndentationEnabled", typeof(bool), typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(true));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(typeof(TreeListViewToggleButton)));

			FocusableProperty.OverrideMetadata(typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(false));
			IsTabStopProperty.OverrideMetadata(typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(false));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeListViewToggleButton"/> class.
		/// </summary>
		public TreeListViewToggleButton() {
		}

		/// <summary>
		/// Gets or sets a value indicating whether automatic indentation is enabled.
		/// This is a dependency property.
		/// </summary>
		/// <value>
		/// <c>true</c> if automatic indentation is enabled; otherwise, <c>false</c>.
		/// </value>
		public bool IsAutoIndentationEnabled {
			get { return (bool)GetValue(IsAutoIndentationEnabledProperty); }
			set { SetValue(IsAutoIndentationEnabledProperty, value); }
		}

		/// <summary>
		/// Indents the button by <see cref="TreeListView.IndentationIncrement"/> for each level of its row below the top
		/// when <see cref="IsAutoIndentationEnabled"/> is set, then measures it.
		/// </summary>
		protected override Size MeasureOverride(Size constraint) {
			if (this.IsAutoIndentationEnabled) {
				int level = -1;
				for (DependencyObject element = this; (element != null) && !(element is TreeView); element = VisualTreeHelper.GetParent(element)) {
					if (element is TreeViewItem) level++;
				}
				Thickness margin = new Thickness(Math.Max(0, level) * TreeListView.GetIndentationIncrement(this), 0, 0, 0);
				if (this.Margin != margin) this.Margin = margin;
			}
			return base.MeasureOverride(constraint);
		}
	}
}
