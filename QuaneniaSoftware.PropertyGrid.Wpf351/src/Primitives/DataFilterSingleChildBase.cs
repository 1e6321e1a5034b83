using QuaneniaSoftware.Windows;
using System.Collections;
using System.Windows;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an object filter that has a single child <see cref="IDataFilter"/> which it containts and exposes as logical content.
	/// </summary>
	[ContentProperty("DataFilter")]
	public abstract class DataFilterSingleChildBase : DataFilter {

		// DependencyProperty
		/// <summary>
		/// Identifies the <see cref="DataFilter" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataFilterProperty = DependencyProperty.Register("DataFilter", typeof(IDataFilter), typeof(DataFilterSingleChildBase), new FrameworkPropertyMetadata(null, DataFilterPropertyChanged));

		private bool setDataFilterAsLogicalChild;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterSingleChildBase" /> class.
		/// </summary>
		/// <param name="setDataFilterAsLogicalChild">Whether the <see cref="DataFilter"/> will be added as a logical child of this content control.</param>
		protected DataFilterSingleChildBase(bool setDataFilterAsLogicalChild) {
			this.setDataFilterAsLogicalChild = setDataFilterAsLogicalChild;
		}

		/// <summary>
		/// The <see cref="DependencyProperty.PropertyChangedCallback"/> for the <see cref="DataFilter"/> property.
		/// </summary>
		/// <param name="source">The <see cref="DataFilterSingleChildBase"/> on which the change occurred.</param>
		/// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> that provides information about the event arguments.</param>
		private static void DataFilterPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
			var filter = (DataFilterSingleChildBase)source;
			if (filter.setDataFilterAsLogicalChild) {
				if (e.OldValue != null)
					filter.RemoveLogicalChild(e.OldValue);
				if (e.NewValue != null)
					filter.AddLogicalChild(e.NewValue);
			}
			filter.OnFilterChanged();
		}

		/// <summary>
		/// Gets or sets the child data filter.
		/// </summary>
		/// <value>An <see cref="IDataFilter"/> instance.</value>
		public IDataFilter DataFilter {
			get { return (IDataFilter)GetValue(DataFilterProperty); }
			set { SetValue(DataFilterProperty, value); }
		}

		/// <summary>
		/// Gets an enumerator that iterates through the set of logical children
		/// </summary>
		/// <value>An <see cref="IEnumerator" /> instance.</value>
		protected override IEnumerator LogicalChildren {
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.DataFilter); }
		}
		
	}
}
