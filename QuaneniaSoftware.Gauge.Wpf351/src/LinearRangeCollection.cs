using System.Windows;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a collection of <see cref="LinearRange"/> objects.
	/// </summary>
	public class LinearRangeCollection : QuaneniaSoftware.Windows.LogicalChildrenCollection<LinearRange> {

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearRangeCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent of the collection.</param>
		public LinearRangeCollection(QuaneniaSoftware.Windows.ILogicalParent parent) : base(parent, true) {
		}
	}

}
