using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using QuaneniaSoftware.Products.Views;
using QuaneniaSoftware.Windows.Controls.Views.Primitives;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Views {

	/// <summary>
	/// Represents a panel that arranges child elements into a single line that can be oriented horizontally or vertically with animation support providing automatic sizing for smooth animations.
	/// </summary>
	public class AnimatedStackPanel : PanelBase, IScrollInfo {

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(AnimatedStackPanel), new FrameworkPropertyMetadata(Orientation.Vertical, OnOrientationChanged));

		private Primitives.Lazy<ScrollData> scrollData;

		private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			AnimatedStackPanel panel = d as AnimatedStackPanel;
			if (panel != null) {
				panel.IsLayoutUpdatePending = true;
				panel.OnScrollInvalidated();
			}
		}

		/// <inheritdoc/>
		public override Size ArrangeElements(IList<UIElement> elements, Size finalSize) {
			if (elements == null) throw new ArgumentNullException("elements");

			bool isHorz = (Orientation == Orientation.Horizontal);
			bool isLayoutUpdatePending = IsLayoutUpdatePending;
			IsLayoutUpdatePending = false;

			// Walk the children and set their layouts as desired
			var rect = this.ArrangeRect(elements, finalSize, isHorz);
			double offset = 0;

			var count = elements.Count;
			for (int index = 0; index < count; index++) {
				var element = elements[index];
				if (element == null)
					continue;

				if (isHorz) {
					rect.X += offset;
					offset = element.DesiredSize.Width;
					rect.Width = offset;
					rect.Height = Math.Max(finalSize.Height, element.DesiredSize.Height);
				}
				else {
					rect.Y += offset;
					offset = element.DesiredSize.Height;
					rect.Height = offset;
					rect.Width = Math.Max(finalSize.Width, element.DesiredSize.Width);
				}

				var state = new ArrangeState(element, false, isLayoutUpdatePending);
				state.ArrangeRect = rect;
				SetArrangeState(element, state);
			}

			return finalSize;
		}

		/// <inheritdoc/>
		protected override bool HasLogicalOrientation {
			get { return true; }
		}

		/// <inheritdoc/>
		protected override Orientation LogicalOrientation {
			get { return this.Orientation; }
		}

		/// <inheritdoc/>
		public override Size MeasureElements(IList<UIElement> elements, Size availableSize) {
			if (elements == null) throw new ArgumentNullException("elements");

			bool isHorz = (Orientation == Orientation.Horizontal);
			int anElementsCount = elements.Count;
			int anElementIndexFrom = 0;
			int anElementIndexTo = -1;
			double remainingSpace = 0;
			var scrollData = this.scrollData.Value;
			var childConstraint = availableSize;

			if (isHorz) {
				childConstraint.Width = double.PositiveInfinity;
				if (IsScrolling) {
					if (CanVerticallyScroll)
						childConstraint.Height = double.PositiveInfinity;
					anElementIndexFrom = (int)MathHelper.Range(scrollData.OffsetTarget.X, 0, anElementsCount - 1);
				}
				remainingSpace = availableSize.Width;
			}
			else {
				childConstraint.Height = double.PositiveInfinity;
				if (IsScrolling) {
					if (CanHorizontallyScroll)
						childConstraint.Width = double.PositiveInfinity;
					anElementIndexFrom = (int)MathHelper.Range(scrollData.OffsetTarget.Y, 0, anElementsCount - 1);
				}
				remainingSpace = availableSize.Height;
			}

			Size s = new Size();

			for (int i = 0; i < anElementsCount; i++) {
				UIElement child = elements[i];
				if (child == null)
					continue;

				child.Measure(childConstraint);
				Size childSize = child.DesiredSize;
				double childLength;

				if (isHorz) {
					childLength = childSize.Width;
					s.Width += childLength;
					s.Height = Math.Max(s.Height, childSize.Height);
				}
				else {
					childLength = childSize.Height;
					s.Width = Math.Max(s.Width, childSize.Width);
					s.Height += childLength;
				}

				if (IsScrolling && (anElementIndexTo == -1) && (i >= anElementIndexFrom)) {
					remainingSpace -= childLength;
					if (DoubleHelper.LessThanOrClose(remainingSpace, 0))
						anElementIndexTo = i;
				}
			}

			if (IsScrolling) {
				if (anElementIndexTo == -1)
					anElementIndexTo = elements.Count - 1;

				// Pull preceding elements into view while they still fit
				while (anElementIndexFrom > 0) {
					double remaining = remainingSpace;
					if (isHorz)
						remaining -= elements[anElementIndexFrom - 1].DesiredSize.Width;
					else
						remaining -= elements[anElementIndexFrom - 1].DesiredSize.Height;

					if (DoubleHelper.LessThan(remaining, 0))
						break;

					anElementIndexFrom--;
					remainingSpace = remaining;
				}

				int visibleCount = anElementIndexTo - anElementIndexFrom;
				if ((visibleCount == 0) || DoubleHelper.GreaterThanOrClose(remainingSpace, 0))
					visibleCount++;

				var viewport = availableSize;
				var extent = s;
				var scroll = scrollData.OffsetTarget;

				if (isHorz) {
					scrollData.ScrollThumbOffset = viewport.Width;
					viewport.Width = visibleCount;
					extent.Width = anElementsCount;
					scroll.X = anElementIndexFrom;
					scroll.Y = Math.Max(0, Math.Min(scroll.Y, extent.Height - viewport.Height));
				}
				else {
					scrollData.ScrollThumbOffset = viewport.Height;
					viewport.Height = visibleCount;
					extent.Height = anElementsCount;
					scroll.Y = anElementIndexFrom;
					scroll.X = Math.Max(0, Math.Min(scroll.X, extent.Width - viewport.Width));
				}

				s.Width = Math.Min(s.Width, availableSize.Width);
				s.Height = Math.Min(s.Height, availableSize.Height);
				scrollData.SetExtentAndViewport(viewport, extent, scroll);
			}

			return s;
		}

		/// <summary>
		/// Gets or sets the direction in which the child elements are stacked.
		/// </summary>
		public Orientation Orientation {
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		#region IScrollInfo Members

		/// <summary>
		/// Gets a value that determines whether horizontal scrolling is enabled.
		/// </summary>
		/// <remarks>The value is <c>true</c> if content can be scrolled horizontally; otherwise <c>false</c>. The default value is <c>false</c>.</remarks>
		[DefaultValue(false)]
		public bool CanHorizontallyScroll {
			get {
				return this.scrollData.HasValue && this.scrollData.Value.CanHorizontallyScroll;
			}
			set {
				if (this.scrollData.Value.CanHorizontallyScroll != value) {
					this.scrollData.Value.CanHorizontallyScroll = value;
					this.InvalidateMeasure();
				}
			}
		}

		/// <summary>
		/// Gets a value that determines whether vertical scrolling is enabled.
		/// </summary>
		/// <remarks>The value is <c>true</c> if content can be scrolled vertically; otherwise <c>false</c>. The default value is <c>false</c>.</remarks>
		[DefaultValue(false)]
		public bool CanVerticallyScroll {
			get {
				return this.scrollData.HasValue && this.scrollData.Value.CanVerticallyScroll;
			}
			set {
				if (this.scrollData.Value.CanVerticallyScroll != value) {
					this.scrollData.Value.CanVerticallyScroll = value;
					this.InvalidateMeasure();
				}
			}
		}

		/// <summary>
		/// Gets the vertical size of the extent.
		/// </summary>
		/// <remarks>A positive <see cref="double"/> value that represents the vertical size of the scrolled extent in device-independent pixels.</remarks>
		public double ExtentHeight {
			get { return this.scrollData.HasValue ? this.scrollData.Value.Extent.Height : 0; }
		}

		/// <summary>
		/// Gets the horizontal size of the extent
		/// </summary>
		/// <remarks>A positive <see cref="double"/> value that represents the horizontal size of the scrolled extent is returned in device-independent pixels.</remarks>
		public double ExtentWidth {
			get { return this.scrollData.HasValue ? this.scrollData.Value.Extent.Width : 0; }
		}

		/// <summary>
		/// Gets the horizontal offset of the scrolled content.
		/// </summary>
		/// <remarks>A <see cref="double"/> value that represents the horizontal offset of the scrolled content. Valid values are between zero and the horizontal size of the extent.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double HorizontalOffset {
			get { return this.scrollData.HasValue ? this.scrollData.Value.Offset.X : 0; }
		}

		/// <summary>
		/// Scrolls down within content by one logical unit.
		/// </summary>
		public void LineDown() {
			SetVerticalOffset(VerticalOffset + ((Orientation == Orientation.Vertical) ? 1 : ScrollData.ArrowKeysScrollAmount));
		}

		/// <summary>
		/// Scrolls left within content by one logical unit.
		/// </summary>
		public void LineLeft() {
			SetHorizontalOffset(HorizontalOffset - ((Orientation == Orientation.Horizontal) ? 1 : ScrollData.ArrowKeysScrollAmount));
		}

		/// <summary>
		/// Scrolls to the right within content by one logical unit.
		/// </summary>
		public void LineRight() {
			SetHorizontalOffset(HorizontalOffset + ((Orientation == Orientation.Horizontal) ? 1 : ScrollData.ArrowKeysScrollAmount));
		}

		/// <summary>
		/// Scrolls up within content by one logical unit.
		/// </summary>
		public void LineUp() {
			SetVerticalOffset(VerticalOffset - ((Orientation == Orientation.Vertical) ? 1 : ScrollData.ArrowKeysScrollAmount));
		}

		/// <summary>
		/// Forces content to scroll until the coordinate space of a <see cref="Visual"/> object is visible.
		/// </summary>
		/// <param name="visual">A <see cref="Visual"/> that becomes visible.</param>
		/// <param name="rectangle">A bounding rectangle that identifies the coordinate space to make visible.</param>
		/// <returns>A <see cref="Rect"/> that is visible.</returns>
		public Rect MakeVisible(Visual visual, Rect rectangle) {
			if ((rectangle.IsEmpty) || (visual == null) || (visual == this) || (!this.IsAncestorOf(visual)))
				return Rect.Empty;

			rectangle = visual.TransformToAncestor(this).TransformBounds(rectangle);

			if (!IsScrolling)
				return rectangle;

			int index = this.GetElementIndex(visual);
			if (index == -1)
				return rectangle;

			Rect newRect = rectangle;
			Point offset = new Point();
			this.GetBoundsInCurrentFlowDirection(ref newRect, ref offset);
			this.MakeVisible(index, ref newRect, ref offset);

			if (this.scrollData.Value.SetDesiredOffset(offset))
				this.InvalidateMeasure();
			return newRect;
		}

		/// <summary>
		/// Scrolls down within content after a user clicks the wheel button on a mouse.
		/// </summary>
		public void MouseWheelDown() {
			this.SetVerticalOffset(this.VerticalOffset + (ScrollData.DefaultMouseWheelScrollLines * ((Orientation == Orientation.Vertical) ? 1 : ScrollData.ArrowKeysScrollAmount)));
		}

		/// <summary>
		/// Scrolls left within content after a user clicks the wheel button on a mouse.
		/// </summary>
		public void MouseWheelLeft() {
			this.SetHorizontalOffset(this.HorizontalOffset - (3 * ((Orientation == Orientation.Horizontal) ? 1 : ScrollData.ArrowKeysScrollAmount)));
		}

		/// <summary>
		/// Scrolls right within content after a user clicks the wheel button on a mouse.
		/// </summary>
		public void MouseWheelRight() {
			this.SetHorizontalOffset(this.HorizontalOffset + (3 * ((Orientation == Orientation.Horizontal) ? 1 : ScrollData.ArrowKeysScrollAmount)));
		}

		/// <summary>
		/// Scrolls up within content after a user clicks the wheel button on a mouse.
		/// </summary>
		public void MouseWheelUp() {
			this.SetVerticalOffset(this.VerticalOffset - (ScrollData.DefaultMouseWheelScrollLines * ((Orientation == Orientation.Vertical) ? 1 : ScrollData.ArrowKeysScrollAmount)));
		}

		/// <summary>
		/// Scrolls down within content by one page.
		/// </summary>
		public void PageDown() {
			SetVerticalOffset(VerticalOffset + ViewportHeight);
		}

		/// <summary>
		/// Scrolls left within content by one page.
		/// </summary>
		public void PageLeft() {
			SetHorizontalOffset(HorizontalOffset - ViewportWidth);
		}

		/// <summary>
		/// Scrolls right within content by one page.
		/// </summary>
		public void PageRight() {
			SetHorizontalOffset(HorizontalOffset + ViewportWidth);
		}

		/// <summary>
		/// Scrolls up within content by one page.
		/// </summary>
		public void PageUp() {
			SetVerticalOffset(VerticalOffset - ViewportHeight);
		}

		/// <summary>
		/// Gets or sets a <see cref="ScrollViewer"/> element that controls scrolling behavior.
		/// </summary>
		/// <remarks>The <see cref="ScrollViewer"/> element that controls scrolling behavior.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ScrollViewer ScrollOwner {
			get { return this.scrollData.Value.ScrollViewer; }
			set {
				if (this.scrollData.Value.ScrollViewer != value) {
					this.OnScrollInvalidated();
					this.scrollData.Value.ScrollViewer = value;
				}
			}
		}

		/// <summary>
		/// Sets the amount of horizontal offset.
		/// </summary>
		/// <param name="offset">The degree to which content is horizontally offset from the containing viewport.</param>
		public void SetHorizontalOffset(double offset) {
			if (double.IsNaN(offset)) {
				throw new ArgumentOutOfRangeException("offset", SR.GetString(SRName.ExScrollOffsetCannotBeNaN, "offset"));
			}

			offset = Math.Max(0, offset);

			if (!DoubleHelper.AreClose(offset, scrollData.Value.OffsetTarget.X)) {
				scrollData.Value.OffsetTarget.X = offset;
				this.InvalidateMeasure();
			}
		}

		/// <summary>
		/// Sets the amount of vertical offset.
		/// </summary>
		/// <param name="offset">The degree to which content is vertically offset from the containing viewport.</param>
		public void SetVerticalOffset(double offset) {

			if (double.IsNaN(offset)) {
				throw new ArgumentOutOfRangeException("offset", SR.GetString(SRName.ExScrollOffsetCannotBeNaN, "offset"));
			}

			offset = Math.Max(0, offset);

			if (!DoubleHelper.AreClose(offset, scrollData.Value.OffsetTarget.Y)) {
				scrollData.Value.OffsetTarget.Y = offset;
				this.InvalidateMeasure();
			}
		}

		/// <summary>
		/// Gets the vertical offset of the scrolled content.
		/// </summary>
		/// <remarks>A <see cref="double"/> value that represents the vertical offset of the scrolled content. Valid values are between zero and the vertical size of the <see cref="IScrollInfo.ExtentHeight"/>.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double VerticalOffset {
			get { return this.scrollData.HasValue ? this.scrollData.Value.Offset.Y : 0; }
		}

		/// <summary>
		/// Gets the vertical size of the viewport for this content.
		/// </summary>
		/// <remarks>A <see cref="double"/> value that represents the vertical size of the viewport for this content.</remarks>
		public double ViewportHeight {
			get { return this.scrollData.HasValue ? this.scrollData.Value.Viewport.Height : 0; }
		}

		/// <summary>
		/// Gets the horizontal size of the viewport for this content.
		/// </summary>
		/// <remarks>A <see cref="double"/> value that represents the horizontal size of the viewport for this content.</remarks>
		public double ViewportWidth {
			get { return this.scrollData.HasValue ? this.scrollData.Value.Viewport.Width : 0; }
		}

		#endregion

		/// <summary>
		/// Makes a specified child visible based on the specified bounds.
		/// </summary>
		/// <param name="childIndex">The child to show.</param>
		/// <param name="rect">The rectangle to show.</param>
		/// <param name="offset">The new offset of the child.</param>
		private void MakeVisible(int childIndex, ref Rect rect, ref Point offset) {

			ScrollData scrollData = this.scrollData.Value;

			bool isHorz = (Orientation == Orientation.Horizontal);
			UIElementCollection items = this.Children;
			int firstVisibleItemIndex = (int)(isHorz ? scrollData.Offset.X : scrollData.Offset.Y);
			int viewportItemCount = (int)(isHorz ? scrollData.Viewport.Width : scrollData.Viewport.Height);
			double totalSizeOfItemsBefore = 0;

			if (childIndex < firstVisibleItemIndex) {
				firstVisibleItemIndex = childIndex;
			}
			else if (childIndex > firstVisibleItemIndex + viewportItemCount - 1) {
				double itemSize = (isHorz ? items[childIndex].DesiredSize.Width : items[childIndex].DesiredSize.Height);
				double viewportSize = scrollData.ScrollThumbOffset - itemSize;
				int itemIndex = childIndex;

				while ((itemIndex > 0) && DoubleHelper.GreaterThanOrClose(viewportSize, 0)) {
					itemIndex--;
					itemSize = (isHorz ? items[itemIndex].DesiredSize.Width : items[itemIndex].DesiredSize.Height);
					totalSizeOfItemsBefore += itemSize;
					viewportSize -= itemSize;
				}

				if ((itemIndex != childIndex) && DoubleHelper.LessThan(viewportSize, 0)) {
					totalSizeOfItemsBefore -= itemSize;
					itemIndex++;
				}

				firstVisibleItemIndex = itemIndex;
			}

			if (isHorz) {
				offset.X = firstVisibleItemIndex;
				rect.X = totalSizeOfItemsBefore;
				rect.Width = items[childIndex].DesiredSize.Width;
			}
			else {
				offset.Y = firstVisibleItemIndex;
				rect.Y = totalSizeOfItemsBefore;
				rect.Height = items[childIndex].DesiredSize.Height;
			}
		}

		private static double MakeVisibleInViewport(double viewportStart, double viewportEnd, double childStart, double childEnd) {
			double viewportSize = viewportEnd - viewportStart;
			double childSize = childEnd - childStart;
			bool fitsInViewport = (childSize <= viewportSize);

			if (DoubleHelper.LessThan(childStart, viewportStart) && DoubleHelper.LessThan(childEnd, viewportEnd))
				return fitsInViewport ? childStart : childEnd - viewportSize;

			if (DoubleHelper.GreaterThan(childStart, viewportStart) && DoubleHelper.GreaterThan(childEnd, viewportEnd))
				return fitsInViewport ? childEnd - viewportSize : childStart;

			return viewportStart;
		}

		private static void MakeVisible(double viewportOffset, double viewportSize, ref double position, ref double size, out double newPosition) {
			newPosition = 0;
			double start = position + viewportOffset;
			double end = start + size;

			newPosition = AnimatedStackPanel.MakeVisibleInViewport(
				viewportOffset, viewportOffset + viewportSize, start, end);

			start = Math.Max(start, newPosition);
			end = Math.Min(end, newPosition + viewportSize);
			position = start - viewportOffset;
			size = Math.Max(end - start, 0);
		}

		/// <summary>
		/// Gets the bounds of the current flow.
		/// </summary>
		/// <param name="bounds">The bounds in current flow direction.</param>
		/// <param name="offset">The offset in current flow direction.</param>
		private void GetBoundsInCurrentFlowDirection(ref Rect bounds, ref Point offset) {
			ScrollData scrollData = this.scrollData.Value;
			if (this.Orientation == Orientation.Horizontal) {
				double top = bounds.Y;
				double height = bounds.Height;
				double newOffsetY;
				AnimatedStackPanel.MakeVisible(scrollData.Offset.Y, ViewportHeight, ref top, ref height, out newOffsetY);
				offset.Y = newOffsetY;
				bounds.Y = top;
				bounds.Height = height;
			}
			else {
				double left = bounds.X;
				double width = bounds.Width;
				double newOffsetX;
				AnimatedStackPanel.MakeVisible(scrollData.Offset.X, ViewportWidth, ref left, ref width, out newOffsetX);
				offset.X = newOffsetX;
				bounds.X = left;
				bounds.Width = width;
			}
		}

		/// <summary>
		/// Returns a <see cref="Rect"/> structure that represents the arrange bounds for an element.
		/// </summary>
		/// <param name="elements">The elements to fill.</param>
		/// <param name="availableSize">The available layout size.</param>
		/// <param name="fHorizontal">A value indicating whether the panel orientation is horizontal.</param>
		/// <returns>A <see cref="Rect"/> structure that represents the arrange bounds for an element.</returns>
		private Rect ArrangeRect(IList<UIElement> elements, Size availableSize, Boolean fHorizontal) {
			double dx = 0;
			double dy = 0;

			if (IsScrolling) {
				ScrollData scrollData = this.scrollData.Value;
				if (fHorizontal) {
					dx = -1 * elements.Select(item => item.DesiredSize.Width).Take((int)scrollData.Offset.X).Sum();
					dy = -1 * scrollData.Offset.Y;
				}
				else {
					dx = -1 * scrollData.Offset.X;
					dy = -1 * elements.Select(item => item.DesiredSize.Height).Take((int)scrollData.Offset.Y).Sum();
				}
			}

			return new Rect(dx, dy, availableSize.Width, availableSize.Height);
		}

		/// <summary>
		/// Retrieves the element index according to the visual.
		/// </summary>
		/// <param name="visual">The visual to find.</param>
		/// <returns>
		/// The index of the element if it's found; otherwise -1.
		/// </returns>
		private int GetElementIndex(Visual visual) {
			UIElementCollection children = this.Children;

			DependencyObject element = visual;
			DependencyObject ancestor = element;

			while (ancestor != null) {
				if (ancestor == this)
					return children.IndexOf((UIElement)element);

				element = ancestor;
				ancestor = VisualTreeHelper.GetParent(element);
			}

			return -1;
		}

		private void OnScrollInvalidated() {
			InvalidateMeasure();
			if (IsScrolling)
				scrollData.Value.EnsureScrollInvalidated();
		}

		private bool IsScrolling {
			get { return (this.scrollData.HasValue && null != scrollData.Value.ScrollViewer); }
		}

		public AnimatedStackPanel() {
		}

	}
}
