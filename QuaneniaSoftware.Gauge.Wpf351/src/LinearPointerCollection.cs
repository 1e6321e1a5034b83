using System.Diagnostics.CodeAnalysis;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a collection of linear pointers.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Part of standard naming.")]
	public class LinearPointerCollection : LogicalChildrenCollection<LinearPointerBase> {

		/// <summary>
		/// Initializes a new instance of the LinearPointerCollection class.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		public LinearPointerCollection(ILogicalParent parent)
			: base(parent, true) {
		}

	}

}
