using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{

	/// <summary>
	/// Represents a collection of circular tick markers.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CircularTickSet : TickSetBase
	{

		private CircularPointerCollection pointers;
		private CircularRangeCollection ranges;
		private CircularTickCollection ticks;

		/// <summary>
		/// Initializes a new instance of the <see cref="CircularTickSet"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public CircularTickSet() {
			this.pointers = new CircularPointerCollection(this);
			this.ranges = new CircularRangeCollection(this);
			this.ticks = new CircularTickCollection(this);
		}

		/// <summary>
		/// Arranges the content of a container.
		/// </summary>
		/// <param name="finalSize">The final area for the container to use when arranging its children.</param>
		/// <returns>The actual size that the container consumes.</returns>
		protected override Size ArrangeOverride(Size finalSize) {
			Rect finalRect = new Rect(new Point(0, 0), finalSize);

			foreach (CircularPointerBase pointer in this.Pointers)
				pointer.Arrange(finalRect);

			foreach (CircularRange range in this.Ranges)
				range.Arrange(finalRect);

			foreach (CircularTickBase tick in this.Ticks)
				tick.Arrange(finalRect);

			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Gets an enumerator of any logical child elements of this element.
		/// </summary>
		protected override IEnumerator LogicalChildren {
			get {
				return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.Pointers, this.Ranges, this.Ticks);
			}
		}

		/// <summary>
		/// Measures the size in layout required for child elements and determines a size for the <see cref="T:FrameworkElement"/>-derived class.
		/// </summary>
		/// <param name="availableSize">The available size that parent elements can give to the child elements.</param>
		/// <returns>The size that this object determines it needs during layout, based on its calculations of child object allotted sizes.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			Size childSize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);

			foreach (CircularPointerBase pointer in this.Pointers)
				pointer.Measure(childSize);

			foreach (CircularRange range in this.Ranges)
				range.Measure(childSize);

			foreach (CircularTickBase tick in this.Ticks)
				tick.Measure(childSize);

			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// Gets the collection of pointer components.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CircularPointerCollection Pointers {
			get { return this.pointers; }
		}
		
		/// <summary>
		/// Gets the collection of range components.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CircularRangeCollection Ranges {
			get { return this.ranges; }
		}

		/// <summary>
		/// Gets the collection of tick components.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CircularTickCollection Ticks {
			get { return this.ticks; }
		}
	}

	/// <summary>
	/// Represents a collection of circular tick sets.
	/// </summary>
	public class CircularTickSetCollection : LogicalChildrenCollection<CircularTickSet>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CircularTickSetCollection"/> class.
		/// </summary>
		/// <param name="parent">The logical parent element.</param>
		public CircularTickSetCollection(ILogicalParent parent) : base(parent, true) {
		}
	}
}
