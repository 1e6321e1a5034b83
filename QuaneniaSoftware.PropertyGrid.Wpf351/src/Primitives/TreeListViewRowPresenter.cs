namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	#region using declarations

	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

	#endregion

	/// <summary>
	/// Represents an item that can manage a single row in a <see cref="TreeListView"/> control.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewRowPresenter : TreeListViewRowPresenterBase {
		#region Static Fields

		/// <summary>
		/// Identifies the <see cref="Content"/> property.
		/// </summary>
		public static readonly DependencyProperty ContentProperty = ContentControl.ContentProperty.AddOwner(typeof(TreeListViewRowPresenter));

		#endregion

		#region Constructors/Destructor

		/// <summary>
		/// Initializes type information
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListViewRowPresenter() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewRowPresenter), new FrameworkPropertyMetadata(typeof(TreeListViewRowPresenter)));
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Gets or sets the content of the row.
		/// </summary>
		/// <value>The content.</value>
		public object Content {
			get { return this.GetValue(TreeListViewRowPresenter.ContentProperty); }
			set { this.SetValue(TreeListViewRowPresenter.ContentProperty, value); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates the cell.
		/// </summary>
		/// <param name="column">A <see cref="TreeListViewColumn"/>.</param>
		/// <returns>A <see cref="UIElement"/> that can be used as the column cell content.</returns>
		protected virtual UIElement CreateCell(TreeListViewColumn column) {
			if (column == null)
				return null;

			TreeListViewCell cell = new TreeListViewCell();

			// Bind to <see cref="TreeListViewColumn.DisplayMemberBinding"/>
			if (column.DisplayMemberBinding != null
				&& (column.CellContentType == CellContentType.DisplayMemberOnly || column.CellContentType == CellContentType.Auto)) {
				TextBlock textBlock = new TextBlock();
				textBlock.DataContext = this.Content;
				textBlock.SetBinding(TextBlock.TextProperty, column.DisplayMemberBinding);
				cell.Content = textBlock;
			}
			else if (this.Content != null
				&& (column.CellContentType == CellContentType.PresenterContentOnly || column.CellContentType == CellContentType.Auto)) {
				cell.Content = this.Content;

				if (column.CellTemplate != null) {
					cell.ContentTemplate = column.CellTemplate;
				}

				if (column.CellTemplateSelector != null) {
					cell.ContentTemplateSelector = column.CellTemplateSelector;
				}
			}

			if (column.Index == 0) {
				cell.IsExpanderVisible = true;
			}
			
			// Ensure the cell style is bound
			Binding styleBinding = new Binding("CellContainerStyle") { Source = column };
			cell.SetBinding(StyleProperty, styleBinding);

			return cell;
		}

		/// <summary>
		/// Updates the <see cref="ItemsControl.ItemsSource"/> according to new view information.
		/// </summary>
		protected override void UpdateItems() {
			this.ItemsSource = null;
			bool stretch = false;
			Binding splitterStyleBinding = new Binding { Path = new PropertyPath(TreeListView.SplitterStyleProperty), Source = this };
			List<UIElement> children = new List<UIElement>();
			if (this.Columns != null) {
				foreach (TreeListViewColumn column in this.Columns) {
					if (column == null)
						continue;

					UIElement cell = this.CreateCell(column);
					if (cell != null) {
						Grid.SetColumn(cell, column.Index);
						children.Add(cell);
					}

					if (stretch) {
						TreeListViewSplitter splitter = new TreeListViewSplitter();
						splitter.ResizeBehavior = GridResizeBehavior.PreviousAndCurrent;
						Grid.SetColumn(splitter, column.Index);
						splitter.SetBinding(StyleProperty, splitterStyleBinding);
						children.Add(splitter);
					}

					stretch = false;

					if (column.IsResizable)
					{
						TreeListViewSplitter splitter = new TreeListViewSplitter();
						splitter.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
						Grid.SetColumn(splitter, column.Index);
						splitter.SetBinding(StyleProperty, splitterStyleBinding);
						children.Add(splitter);
						stretch = true;
					}
				}
			}

			this.ItemsSource = children;
		}

		#endregion
	}
}
