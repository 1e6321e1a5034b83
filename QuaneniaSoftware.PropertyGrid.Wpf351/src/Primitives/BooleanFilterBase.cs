using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Acts as the base class for boolean filters.
	/// </summary>
	public abstract class BooleanFilterBase : DataFilter {

		#region Static Fields

		/// <summary>
		/// Identifies the <see cref="Operation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OperationProperty = DependencyProperty.Register("Operation", typeof(BooleanFilterOperation), typeof(BooleanFilterBase), new FrameworkPropertyMetadata(BooleanFilterOperation.Equals, (d, e) => { BooleanFilterBase boolFilter = (BooleanFilterBase)d; boolFilter.OnFilterChanged(); }));

		/// <summary>
		/// Identifies the <see cref="Value"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(bool), typeof(BooleanFilterBase), new FrameworkPropertyMetadata(true, (d, e) => { BooleanFilterBase boolFilter = (BooleanFilterBase)d; boolFilter.OnFilterChanged(); }));

		#endregion

		#region Protected Methods

		/// <summary>
		/// Filters the specified source value.
		/// </summary>
		/// <param name="source">The source value.</param>
		/// <returns>The result of evaluating the source value against this filter.</returns>
		protected bool Filter(bool source) {
			bool value = this.Value;
			switch (this.Operation) {
				case BooleanFilterOperation.Equals:
					return !(source == value);
				case BooleanFilterOperation.NotEquals:
					return source == value;
				case BooleanFilterOperation.And:
					if (!source) return true;
					return !value;
				case BooleanFilterOperation.Or:
					if (source) return false;
					return !value;
				case BooleanFilterOperation.Xor:
					return !(source ^ value);
				default:
					return false;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the operation for evaluating the result.
		/// </summary>
		/// <value>One of the <see cref="BooleanFilterOperation"/> values.</value>
		public BooleanFilterOperation Operation { get { return (BooleanFilterOperation)this.GetValue(OperationProperty); } set { this.SetValue(OperationProperty, value); } }

		/// <summary>
		/// Gets or sets the target value to compare.
		/// </summary>
		/// <value>The target value to compare.</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public bool Value { get { return (bool)this.GetValue(ValueProperty); } set { this.SetValue(ValueProperty, value); } }

		#endregion

	}

}
