namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an ordered collection of objects implementing <see cref="IDataFilter" />
	/// </summary>
	public class DataFilterCollection : LogicalChildrenCollection<IDataFilter> {

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterCollection" /> class.
		/// </summary>
		public DataFilterCollection() : base(null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterCollection" /> class.
		/// </summary>
		/// <param name="parent">The parent that owns the collection.</param>
		public DataFilterCollection(ILogicalParent parent) : base(parent) {}
	}

}
