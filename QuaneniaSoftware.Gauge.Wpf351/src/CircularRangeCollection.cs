namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a strongly typed <see cref="CircularRange"/> collection.
	/// </summary>
	public class CircularRangeCollection : QuaneniaSoftware.Windows.LogicalChildrenCollection<CircularRange> {
		/// <summary>
		/// Initializes a new instance of the <see cref="CircularRangeCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent of the collection.</param>
		public CircularRangeCollection(QuaneniaSoftware.Windows.ILogicalParent parent) 
			: base(parent, true) {}
	}
}
