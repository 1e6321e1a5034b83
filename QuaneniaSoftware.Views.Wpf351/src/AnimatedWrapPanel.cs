namespace QuaneniaSoftware.Windows.Controls.Views {
	using QuaneniaSoftware.Windows.Data;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using QuaneniaSoftware.Windows.Controls.Views.Primitives;

	/****************************************************************/
	/// <summary>
	/// Positions elements sequentially in rows and columns that flow and wrap, either horizontally or vertically (depending on <see cref="Orientation" />).
	/// Arrangement animations are supported.
	/// </summary>
	/// <remarks>
	/// This panel can be an effective way to display a grid of elements when their sizes are unknown.
	/// </remarks>
	public class AnimatedWrapPanel : PanelBase {
		/// <summary>
		/// Identifies the IsEmptySpaceEvenlyDistributed dependency property.
		/// </summary>
		public static readonly DependencyProperty IsEmptySpaceEvenlyDistributedProperty = DependencyProperty.Register("IsEmptySpaceEvenlyDistributed", typeof(bool), typeof(AnimatedWrapPanel), new FrameworkPropertyMetadata(false, OnIsEmptySpaceEvenlyDistributedPropertyChanged));
			
		/// <summary>
		/// Identifies the ItemHeight dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(AnimatedWrapPanel), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure), ValidationHelper.ValidateDoubleIsPositiveOrNaN);

		/// <summary>
		/// Identifies the ItemWidth dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(AnimatedWrapPanel), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure), ValidationHelper.ValidateDoubleIsPositiveOrNaN);
		
		/// <summary>
		/// Identifies the Orientation dependency property.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(AnimatedWrapPanel), new FrameworkPropertyMetadata(Orientation.Horizontal, OnOrientationPropertyChanged));

		/// <summary>
		/// Sets the arrangement state of the children in a single line.
		/// </summary>
		/// <param name="isArrangeHorizontal">A value indicating whether items appear from the left to the right.</param>
		/// <param name="isEmptySpaceEvenlyDistributed">A value indicating whether the unused space of the line is distributed evenly around the items.</param>
		/// <param name="isAnimationPending">A value indicating whether an animation will be used to refresh from the previous arrangement.</param>
		/// <param name="elements">The element collection.</param>
		/// <param name="columnFirstChildIndex">The index of the first child in the current line.</param>
		/// <param name="columnEndChildIndex">The index following the last child in the current line.</param>
		/// <param name="lineOffset">The offset of the line across the flow direction.</param>
		/// <param name="lineThickness">The size of the line across the flow direction.</param>
		/// <param name="availableLength">The total space available for the children.</param>
		/// <param name="stretch">A value indiciating whether the item length is used for each child.</param>
		/// <param name="itemLength">The item length for Stretch mode.</param>
		private static void ArrangeLine(bool isArrangeHorizontal, bool isEmptySpaceEvenlyDistributed, bool isAnimationPending, IList<UIElement> elements, int columnFirstChildIndex, int columnEndChildIndex, double lineOffset, double lineThickness, double availableLength, bool stretch, double itemLength) {
			double currentArrangeLength = 0;
			double spacing = 0;

			if (isEmptySpaceEvenlyDistributed) {
				// Calculate the total length of all the visible children
				double rowLength = 0;
				for (int columnChildIndex = columnFirstChildIndex; columnChildIndex < columnEndChildIndex; columnChildIndex++) {
					UIElement currentChild = elements[columnChildIndex];
					if (currentChild == null) continue;

					if (stretch) rowLength += itemLength;
					else if (isArrangeHorizontal) rowLength += currentChild.DesiredSize.Width;
					else rowLength += currentChild.DesiredSize.Height;
				}

				// Distribute the unused space before, between and after the children
				spacing = (availableLength - rowLength) / ((columnEndChildIndex - columnFirstChildIndex) + 1);
				currentArrangeLength += spacing;
			}

			for (int columnChildIndex = columnFirstChildIndex; columnChildIndex < columnEndChildIndex; columnChildIndex++) {
				UIElement currentChild = elements[columnChildIndex];
				if (currentChild == null) continue;

				double childLength;
				if (stretch) childLength = itemLength;
				else if (isArrangeHorizontal) childLength = currentChild.DesiredSize.Width;
				else childLength = currentChild.DesiredSize.Height;

				// Set the arrangement state for the next render pass
				ArrangeState arrangeState = new ArrangeState(currentChild, false, isAnimationPending);
				if (isArrangeHorizontal)
					arrangeState.ArrangeRect = new Rect(currentArrangeLength, lineOffset, childLength, lineThickness);
				else
					arrangeState.ArrangeRect = new Rect(lineOffset, currentArrangeLength, lineThickness, childLength);
				SetArrangeState(currentChild, arrangeState);
				currentArrangeLength += childLength + spacing;
			} // Next column child
		}

		private static void OnIsEmptySpaceEvenlyDistributedPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArgs) {
			AnimatedWrapPanel targetPanel = target as AnimatedWrapPanel;
			if (targetPanel == null) return;

			targetPanel.IsLayoutUpdatePending = true;
			targetPanel.InvalidateArrange();
		}
		private static void OnOrientationPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArgs) {
			AnimatedWrapPanel targetPanel = target as AnimatedWrapPanel;
			if (targetPanel == null) return;

			targetPanel.IsLayoutUpdatePending = true;
			targetPanel.InvalidateMeasure();
		}

		/// <summary>
		/// Arranges the elements that will be displayed in the panel.
		/// </summary>
		/// <param name="elements">The elements in the panel.</param>
		/// <param name="finalSize">The size that this panel should use to arrange its children.</param>
		/// <returns>A <see cref="Size"/> that represents the size that is required to arrange child content.</returns>
		public override Size ArrangeElements(IList<UIElement> elements, Size finalSize) {
			if (elements == null) throw new ArgumentNullException("elements");

			// Get whether the panel is oriented horizontally
			bool isArrangeHorizontal = (this.Orientation == Orientation.Horizontal);
			bool isEmptySpaceEvenlyDistributed = this.IsEmptySpaceEvenlyDistributed;

			double itemWidth = this.ItemWidth;
			double itemHeight = this.ItemHeight;
			bool isAnimationPending = this.IsLayoutUpdatePending;
			this.IsLayoutUpdatePending = false;

			bool stretchWidth = !double.IsNaN(itemWidth) && !double.IsInfinity(itemWidth);
			bool stretchHeight = !double.IsNaN(itemHeight) && !double.IsInfinity(itemHeight);

			double arrangeLength = (isArrangeHorizontal ? finalSize.Width : finalSize.Height);
			double itemLength = (isArrangeHorizontal ? itemWidth : itemHeight);
			bool stretch = (isArrangeHorizontal ? stretchWidth : stretchHeight);
				
			// Position children
			Size columnSize = new Size(0, 0);
			double lineOffset = 0;
			int columnFirstChildIndex = 0;
			int elementsCount = elements.Count;
			for (int i = 0; i < elementsCount; i++) {
				UIElement child = elements[i];
				if (child == null) continue;

				// Determine the amount that will be used along and across the line by the child, using the ItemWidth/Height (if specified)
				Size providedSize = new Size((isArrangeHorizontal ? (stretchWidth ? itemWidth : child.DesiredSize.Width) : (stretchHeight ? itemHeight : child.DesiredSize.Height)), (isArrangeHorizontal ? (stretchHeight ? itemHeight : child.DesiredSize.Height) : (stretchWidth ? itemWidth : child.DesiredSize.Width)));

				// Flow each child if there's enough room remaining
				if (columnSize.Width + providedSize.Width <= arrangeLength) {
					// Calculate the total available size
					columnSize.Width += providedSize.Width;
					columnSize.Height = Math.Max(providedSize.Height, columnSize.Height);
				}
				else {
					// Otherwise, arrange the current line and break to another column/row
					ArrangeLine(isArrangeHorizontal, isEmptySpaceEvenlyDistributed, isAnimationPending, elements, columnFirstChildIndex, i, lineOffset, columnSize.Height, arrangeLength, stretch, itemLength);
					lineOffset += columnSize.Height;

					columnFirstChildIndex = i;
					columnSize = providedSize; // Reset the column size since we're starting a new column/row
				}
			} // Next child

			// Set the arrange state for the remaining elements
			if (columnFirstChildIndex < elementsCount)
				ArrangeLine(isArrangeHorizontal, isEmptySpaceEvenlyDistributed, isAnimationPending, elements, columnFirstChildIndex, elementsCount, lineOffset, columnSize.Height, arrangeLength, stretch, itemLength);

			return finalSize;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the extra space should be distributed evenly between items.
		/// </summary>
		/// <value>
		///		<c>true</c> if extra space is to be distributed between items; otherwise, <c>false</c>.
		///	</value>
		public bool IsEmptySpaceEvenlyDistributed {
			get { return (bool)this.GetValue(IsEmptySpaceEvenlyDistributedProperty);  }
			set { this.SetValue(IsEmptySpaceEvenlyDistributedProperty, value); }
		}

		/// <summary>
		/// Gets or sets the height of all items that are contained within a <see cref="AnimatedWrapPanel"/>. (Dependency Property)
		/// </summary>
		/// <value>The height of all items that are contained within a <see cref="AnimatedWrapPanel"/>. The default value is <see cref="Double.NaN"/>.</value>
		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		public double ItemHeight {
			get { return (double)GetValue(ItemHeightProperty); }
			set { SetValue(ItemHeightProperty, value); }
		}

		/// <summary>
		/// Gets or sets the width of all items that are contained within a <see cref="AnimatedWrapPanel"/>. (Dependency Property)
		/// </summary>
		/// <value>The width of all items that are contained within a <see cref="AnimatedWrapPanel"/>. The default value is <see cref="Double.NaN"/>.</value>
		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		public double ItemWidth {
			get { return (double)GetValue(ItemWidthProperty); }
			set { SetValue(ItemWidthProperty, value); }
		}

		/// <summary>
		/// Measures the child elements of a <see cref="PanelBase"/> in anticipation of arranging them during the <see cref="PanelBase.ArrangeElements"/> pass.
		/// </summary>
		/// <param name="elements">The child elements to measure.</param>
		/// <param name="availableSize">An upper limit <see cref="Size"/> that should not be exceeded.</param>
		/// <returns>A <see cref="Size"/> that represents the size that is required to arrange child content.</returns>
		public override Size MeasureElements(IList<UIElement> elements, Size availableSize) {
			if (elements == null) throw new ArgumentNullException("elements");

			// Get whether the panel is oriented horizontally
			bool isMeasureHorizontal = (this.Orientation == Orientation.Horizontal);

			double itemWidth = this.ItemWidth;
			double itemHeight = this.ItemHeight;
			bool stretchWidth = !double.IsNaN(itemWidth) && !double.IsInfinity(itemWidth);
			bool stretchHeight = !double.IsNaN(itemHeight) && !double.IsInfinity(itemHeight);

			// Measure children
			double measureLength = (isMeasureHorizontal ? availableSize.Width : availableSize.Height);
			Size currentLineSize = new Size(0, 0);
			Size measureSize = new Size(0, 0);
			int elementsCount = elements.Count;
			for (int i = 0; i < elementsCount; i++) {
				UIElement child = elements[i];
				if (child == null) continue;

				// Measure the child
				Size providedSize = new Size((stretchWidth ? itemWidth : availableSize.Width), (stretchHeight ? itemHeight : availableSize.Height));
				child.Measure(providedSize);

				// Determine the amount that will be used horizontally and vertically by the child, using the ItemWidth/Height (if specified)
				Size childSize = new Size((isMeasureHorizontal ? (stretchWidth ? itemWidth : child.DesiredSize.Width) : (stretchHeight ? itemHeight : child.DesiredSize.Height)), (isMeasureHorizontal ? (stretchHeight ? itemHeight : child.DesiredSize.Height) : (stretchWidth ? itemWidth : child.DesiredSize.Width)));

				if (currentLineSize.Width + childSize.Width > measureLength) {
					// Exceeded the size of a single line, flow to the next line
					measureSize.Width = Math.Max(currentLineSize.Width, measureSize.Width);
					measureSize.Height += currentLineSize.Height;
					currentLineSize = childSize;
				}
				else {
					// This child element will fit above so just add it in
					currentLineSize.Width += childSize.Width;
					currentLineSize.Height = Math.Max(childSize.Height, currentLineSize.Height);
				}
			}

			// Add final line that didn't wrap
			measureSize.Width = Math.Max(currentLineSize.Width, measureSize.Width);
			measureSize.Height += currentLineSize.Height;

			// The performance hit for swapping a Size's dimensions is negligible
			return (isMeasureHorizontal ? measureSize : new Size(measureSize.Height, measureSize.Width));
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel is oriented horizontally or vertically.
		/// </summary>
		/// <value>
		///		<c>Orientation.Horizontal</c> (default) specifies to position elements in a horizontal layout; otherwise, <c>Orientation.Vertical</c>.
		///	</value>
		public Orientation Orientation {
			get { return (Orientation)this.GetValue(OrientationProperty); }
			set { this.SetValue(OrientationProperty, value); }
		}
	}
}
