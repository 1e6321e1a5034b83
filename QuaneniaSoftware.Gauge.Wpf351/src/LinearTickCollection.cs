using System.Windows;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a collection of <see cref="LinearTickBase"/> objects.
	/// </summary>
	public class LinearTickCollection : QuaneniaSoftware.Windows.LogicalChildrenCollection<LinearTickBase> {

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearTickCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent of the collection.</param>
		public LinearTickCollection(QuaneniaSoftware.Windows.ILogicalParent parent) : base(parent, true) {
		}
	}

}
