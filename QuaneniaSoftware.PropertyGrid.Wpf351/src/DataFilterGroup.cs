namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	using System.ComponentModel;
	using System.Windows;
	using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

	/// <summary>
	/// Represents a filter that tests a data accessor based on the results of child filters.
	/// </summary>
	[DesignTimeVisible(false)]
	public class DataFilterGroup : DataFilterMultipleChildBase {

		/// <summary>
		/// Identifies the <see cref="Operation"/> dependency property. 
		/// </summary>
		public static readonly DependencyProperty OperationProperty = DependencyProperty.Register("Operation", typeof(DataFilterGroupOperation), typeof(DataFilterGroup), new FrameworkPropertyMetadata(DataFilterGroupOperation.And, OnOperationPropertyChanged));

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterGroup"/> class.
		/// </summary>
		public DataFilterGroup() { }

		private static void OnOperationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((DataFilterGroup)d).OnFilterChanged();
		}

		/// <summary>
		/// Tests a specified object and returns whether it passes the filter.
		/// </summary>
		/// <param name="dataAccessor">
		/// An <see cref="IDataAccessor"/> that should be tested to determine whether it passes
		/// the filter.
		/// </param>
		/// <returns><c>true</c> if the object passed the filter; otherwise, <c>false</c>.</returns>
		public override bool Filter(IDataAccessor dataAccessor) {
			if (!this.IsEnabled)
				return false;

			if (this.Operation == DataFilterGroupOperation.Or) {
				foreach (IDataFilter dataFilter in this.DataFilters) {
					if ((dataFilter != null) && (dataFilter.IsEnabled)) {
						if (dataFilter.Filter(dataAccessor))
							return true;
					}
				}
				return false;
			}
			else {
				bool result = false;
				foreach (IDataFilter dataFilter in this.DataFilters) {
					if ((dataFilter != null) && (dataFilter.IsEnabled)) {
						if (!dataFilter.Filter(dataAccessor))
							return false;
						result = true;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets or sets the operation to apply to filters within a group.
		/// </summary>
		/// <value>
		/// A <see cref="DataFilterGroupOperation"/> indicating the operation to apply to filters within
		/// a group. The default is <see cref="DataFilterGroupOperation.And"/>.
		/// </value>
		public DataFilterGroupOperation Operation {
			get { return (DataFilterGroupOperation)this.GetValue(OperationProperty); }
			set { this.SetValue(OperationProperty, value); }
		}

	}
}
