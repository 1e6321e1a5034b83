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
	/// Represents a set of pointers, ranges and ticks on a <see cref="LinearScale"/> that share one value range.
	/// </summary>
	[DesignTimeVisible(false)]
	public class LinearTickSet : TickSetBase
	{
		private LinearPointerCollection pointers;
		private LinearRangeCollection ranges;
		private LinearTickCollection ticks;

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearTickSet() {
			// Each collection gets this set as its parent. These fields are only assigned here.
			this.pointers = new LinearPointerCollection(this);
			this.ranges = new LinearRangeCollection(this);
			this.ticks = new LinearTickCollection(this);
		}

		/// <summary>
		/// Every child is arranged in the full final rectangle at the origin, so pointers, ranges
		/// and ticks share one coordinate space.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize) {
			Rect finalRect = new Rect(new Point(0, 0), finalSize);
			foreach (LinearPointerBase pointer in this.Pointers)
				pointer.Arrange(finalRect);
			foreach (LinearRange range in this.Ranges)
				range.Arrange(finalRect);
			foreach (LinearTickBase tick in this.Ticks)
				tick.Arrange(finalRect);
			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Making the items logical children lets them inherit properties and find resources
		/// through this set.
		/// </summary>
		protected override IEnumerator LogicalChildren {
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.Pointers, this.Ranges, this.Ticks); }
		}

		protected override Size MeasureOverride(Size availableSize) {
			// Infinite space lets each child measure to its own content. The children's sizes do
			// not change what this method returns.
			Size childSize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
			foreach (LinearPointerBase pointer in this.Pointers)
				pointer.Measure(childSize);
			foreach (LinearRange range in this.Ranges)
				range.Measure(childSize);
			foreach (LinearTickBase tick in this.Ticks)
				tick.Measure(childSize);
			return base.MeasureOverride(availableSize);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LinearPointerCollection Pointers {
			get { return this.pointers; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LinearRangeCollection Ranges {
			get { return this.ranges; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LinearTickCollection Ticks {
			get { return this.ticks; }
		}
	}

	/// <summary>
	/// Represents a strongly typed <see cref="LinearTickSet"/> collection.
	/// </summary>
	public class LinearTickSetCollection : LogicalChildrenCollection<LinearTickSet>
	{
		public LinearTickSetCollection(ILogicalParent parent) : base(parent, true) {
		}
	}
}
