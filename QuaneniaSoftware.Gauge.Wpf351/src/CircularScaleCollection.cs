namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a strongly typed <see cref="CircularScale"/> collection.
	/// </summary>
	public class CircularScaleCollection : QuaneniaSoftware.Windows.LogicalChildrenCollection<CircularScale> {
		/// <summary>
		/// Initializes a new instance of the <see cref="CircularScaleCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent of the collection.</param>
		public CircularScaleCollection(QuaneniaSoftware.Windows.ILogicalParent parent) 
			: base(parent, true) {}
	}
}
