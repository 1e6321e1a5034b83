using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {

	/// <summary>
	/// Represents a container for scroll-related settings.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Class is instantiated using generic types.")]
	internal class ScrollData {
		/// <summary>
		/// The default number of logical units with which arrow keys will scroll.
		/// </summary>
		public const double ArrowKeysScrollAmount = 16;

		/// <summary>
		/// The default number of lines to scroll with the mouse wheel.
		/// </summary>
		public static readonly int DefaultMouseWheelScrollLines = SystemParameters.WheelScrollLines;

		/// <summary>
		/// Indicates if scrolling is possible.
		/// </summary>
		public bool CanScroll;

		/// <summary>
		/// Indicates if horizontal scrolling is enabled.
		/// </summary>
		public bool CanHorizontallyScroll;

		/// <summary>
		/// Indicates if vertical scrolling is enabled.
		/// </summary>
		public bool CanVerticallyScroll;

		/// <summary>
		/// Indicates if the scroll data is initialized.
		/// </summary>
		public bool Initialized;

		/// <summary>
		/// The size of the scrolling extent.
		/// </summary>
		public Size Extent;

		/// <summary>
		/// The actual location where the scroller is positioned (not the computed visual offset).
		/// </summary>
		public Point Offset;

		/// <summary>
		/// The offset to which the scroller will animate.
		/// </summary>
		public Point OffsetTarget = new Point(0, 0);

		/// <summary>
		/// The location of the scroll thumb.
		/// </summary>
		public double ScrollThumbOffset;

		/// <summary>
		/// The <see cref="ScrollViewer"/> related to this <see cref="ScrollData"/>.
		/// </summary>
		public ScrollViewer ScrollViewer;

		/// <summary>
		/// The size of the scroll viewport.
		/// </summary>
		public Size Viewport;

		/// <summary>
		/// Invalidates scrolling.
		/// </summary>
		public void EnsureScrollInvalidated() {
			// Reset
			this.Offset = new Point(0, 0);
			this.Viewport = this.Extent = new Size(0, 0);
			this.ScrollThumbOffset = 0;
		}

		/// <summary>
		/// Sets the desired offset.
		/// </summary>
		/// <param name="offset">The value to set.</param>
		/// <returns>
		/// <c>true</c> if the offset was different from the current value; otherwise, <c>false</c>.
		/// </returns>
		public bool SetDesiredOffset(Point offset) {
			// Disallow out-of-bounds offsets
			offset.X = MathHelper.Range(offset.X, 0, this.Extent.Width - this.Viewport.Width);
			offset.Y = MathHelper.Range(offset.Y, 0, this.Extent.Height - this.Viewport.Height);

			// Ignore when no change
			if (DoubleHelper.Equals(offset, this.Offset))
				return false;

			this.Offset = offset;

			if (this.ScrollViewer != null)
				this.ScrollViewer.InvalidateScrollInfo();

			return true;
		}

		/// <summary>
		/// Sets the extent and viewport size.
		/// </summary>
		/// <param name="viewport">The viewport.</param>
		/// <param name="extent">The extent.</param>
		/// <param name="offset">The offset.</param>
		public void SetExtentAndViewport(Size viewport, Size extent, Point offset) {
			this.Offset = offset;

			// Ignore change when no change
			if (DoubleHelper.Equals(extent, this.Extent) && DoubleHelper.Equals(viewport, this.Viewport) && DoubleHelper.Equals(offset, this.OffsetTarget))
				return;

			// Save off to our data
			this.Viewport = viewport;
			this.Extent = extent;
			this.OffsetTarget = offset;

			// Invalidate scroll info to reflect extent/viewport changes
			if (this.ScrollViewer != null)
				this.ScrollViewer.InvalidateScrollInfo();
		}
	}
}
