namespace QuaneniaSoftware.Windows.Controls.Gauge {
	using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

	/// <summary>
	/// Represents a collection of <see cref="CircularTickBase"/> objects.
	/// </summary>
	public class CircularTickCollection : LogicalChildrenCollection<CircularTickBase> {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CircularTickCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent of the collection.</param>
		public CircularTickCollection(QuaneniaSoftware.Windows.ILogicalParent parent) 
			: base(parent, true) {}
	}
}
