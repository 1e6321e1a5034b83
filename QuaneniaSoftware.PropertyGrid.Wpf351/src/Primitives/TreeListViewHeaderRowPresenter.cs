/*
 * Builds the header row of a TreeListView as a flat list of elements that becomes the presenter's
 * ItemsSource, placing each column's header and splitters in the Grid column given by the column's
 * Index. UpdateItems rebuilds the whole list, calling the overridable CreateHeader for each
 * non-null column. Each header is bound so that its IsMouseOverSplitter property follows the
 * IsMouseOver of the splitters on its right edge.
 */
namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	#region using declarations

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using QuaneniaSoftware.Windows.Data;

	#endregion

	/// <summary>
	/// Represents an item that can manage a single row in a <see cref="TreeListView"/> control.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewHeaderRowPresenter : TreeListViewRowPresenterBase {
		#region Constructors/Destructor

		/// <summary>
		/// Initializes type information
		/// </summary>
		static TreeListViewHeaderRowPresenter() {
			// Points the default style key at this type, so a style keyed to
			// TreeListViewHeaderRowPresenter applies to it.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewHeaderRowPresenter), new FrameworkPropertyMetadata(typeof(TreeListViewHeaderRowPresenter)));
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Creates the header.
		/// </summary>
		/// <param name="column">A <see cref="TreeListViewColumn"/>.</param>
		/// <returns>A <see cref="UIElement"/> that can be used as the column header.</returns>
		protected virtual UIElement CreateHeader(TreeListViewColumn column) {
			// A null column gives no header, and UpdateItems then adds no header element for it.
			if (column == null)
				return null;
			return new TreeListViewColumnHeader {
				Content = column.Header,
				ContentTemplate = column.HeaderTemplate,
				ContentTemplateSelector = column.HeaderTemplateSelector,
				Style = column.HeaderContainerStyle,
			};
		}

		/// <summary>
		/// Updates the <see cref="ItemsControl.ItemsSource"/> according to new view information.
		/// </summary>
		protected override void UpdateItems() {
			// Clearing first drops the old elements; if Columns is null, ItemsSource stays null.
			this.ItemsSource = null;
			if (this.Columns == null) return;
			bool stretch = false;
			MultiBinding multiBinding = null;
			TreeListViewColumnHeader lastColumnHeader = null;
			// One binding instance serves every splitter, with this presenter as its source.
			Binding splitterStyleBinding = new Binding { Path = new PropertyPath(TreeListView.SplitterStyleProperty), Source = this };
			List<UIElement> children = new List<UIElement>();
			foreach (TreeListViewColumn column in this.Columns) {
				if (column == null)
					continue;

				UIElement header = this.CreateHeader(column);
				if (header != null) {
					Grid.SetColumn(header, column.Index);
					children.Add(header);
				}

				// The previous column was resizable, so a second splitter goes at the left edge of
				// this column. Its hover state is added to the previous header's MultiBinding,
				// which is then applied to that header.
				if (stretch) {
					TreeListViewSplitter splitter = new TreeListViewSplitter();
					splitter.ResizeBehavior = GridResizeBehavior.PreviousAndCurrent;
					splitter.IsInHeader = true;
					Grid.SetColumn(splitter, column.Index);
					splitter.SetBinding(StyleProperty, splitterStyleBinding);
					children.Add(splitter);

					if (lastColumnHeader != null && multiBinding != null) {
						multiBinding.Bindings.Add(new Binding("IsMouseOver") { Source = splitter });
						lastColumnHeader.SetBinding(TreeListViewColumnHeader.IsMouseOverSplitterProperty, multiBinding);
					}
				}

				// Example: for resizable A and B followed by C, header A tracks A's own splitter
				// and the left splitter in B.
				lastColumnHeader = header as TreeListViewColumnHeader;
				stretch = false;
				multiBinding = null;

				if (column.IsResizable) {
					TreeListViewSplitter splitter = new TreeListViewSplitter();
					splitter.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
					splitter.IsInHeader = true;
					Grid.SetColumn(splitter, column.Index);
					splitter.SetBinding(StyleProperty, splitterStyleBinding);
					children.Add(splitter);
					stretch = true;

					if (lastColumnHeader != null) {
						multiBinding = new MultiBinding { Converter = new BooleanOrConverter() };
						multiBinding.Bindings.Add(new Binding("IsMouseOver") { Source = splitter });
					}
				}
			}

			// When the last column is resizable, its header has only its own splitter, so its
			// binding is applied here.
			if (lastColumnHeader != null && multiBinding != null)
				lastColumnHeader.SetBinding(TreeListViewColumnHeader.IsMouseOverSplitterProperty, multiBinding);

			this.ItemsSource = children;
		}

		#endregion
	}
}
