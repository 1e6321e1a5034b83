using QuaneniaSoftware.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a strongly typed collection of <see cref="IPropertyDataAccessor" /> instances.
	/// </summary>
	public class PropertyDataAccessorCollection : LogicalChildrenCollection<IPropertyDataAccessor> {

		/// <summary>
		/// Initializes a new instance of <see cref="PropertyDataAccessorCollection" />.
		/// </summary>
		public PropertyDataAccessorCollection()
			: base((ILogicalParent)null) {
		}

		/// <summary>
		/// Initializes a new instance of <see cref="PropertyDataAccessorCollection" />.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public PropertyDataAccessorCollection(ILogicalParent parent) :
			base(parent) {
		}

		/// <summary>
		/// Gets the <see cref="IPropertyDataAccessor" /> instance at the specified name.
		/// </summary>
		/// <value>The <see cref="IPropertyDataAccessor" /> instance at the specified name.</value>
		public IPropertyDataAccessor this[string name] {
			get {
				foreach (var item in this) {
					if (item != null) {
						// A linear scan with an ordinal, case-sensitive comparison; the first
						// match wins when names repeat, null entries are skipped, and null is
						// returned when nothing matches.
						if (item.ValueName == name) return item;
					}
				}
				return null;
			}

		}

	}
}
