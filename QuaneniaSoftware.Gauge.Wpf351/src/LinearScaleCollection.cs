using System.Windows;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a collection of <see cref="LinearScale"/> objects.
	/// </summary>
	public class LinearScaleCollection : QuaneniaSoftware.Windows.LogicalChildrenCollection<LinearScale> {

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearScaleCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent of the collection.</param>
		public LinearScaleCollection(QuaneniaSoftware.Windows.ILogicalParent parent) : base(parent, true) {
		}
	}

}
