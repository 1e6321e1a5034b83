namespace QuaneniaSoftware.Windows.Controls.Views {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using QuaneniaSoftware.Windows.Data;
	using QuaneniaSoftware.Windows.Controls.Views.Primitives;

	/// <summary>
	/// A container panel that can have its contained elements positioned by absolute coordinates.
	/// <para/>
	/// This control provides Silverlight compatibility using the WPF framework.
	/// </summary>
	/// <remarks><para>In WPF, a <c>Canvas</c> stores the positioning values in the <c>LeftProperty</c> and <c>TopProperty</c> attached properties.  This is in contrast to Silverlight which maintains properties for <c>Left</c>, <c>Top</c>, <c>Right</c>, and <c>Bottom</c>.  This <c>AnimatedCanvas</c> class attempts to bridge the gap by providing all of those positioning properties.</para></remarks>
	public class AnimatedCanvas : PanelBase {
		// Properties
		/// <summary>
		/// Identifies the <see cref="AnimatedCanvas.Bottom"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BottomProperty = DependencyProperty.RegisterAttached(
			"Bottom",
			typeof(double),
			typeof(AnimatedCanvas),
			new FrameworkPropertyMetadata(
				Double.NaN,
				OnPositionPropertyChanged
			),
			new ValidateValueCallback(ValidationHelper.ValidateDoubleIsNumberOrNaN)
		);

		/// <summary>
		/// Identifies the <see cref="AnimatedCanvas.Left"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached(
			"Left",
			typeof(double),
			typeof(AnimatedCanvas),
			new FrameworkPropertyMetadata(
				Double.NaN,
				OnPositionPropertyChanged
			),
			new ValidateValueCallback(ValidationHelper.ValidateDoubleIsNumberOrNaN)
		);

		/// <summary>
		/// Identifies the <see cref="AnimatedCanvas.Right"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RightProperty = DependencyProperty.RegisterAttached(
			"Right",
			typeof(double),
			typeof(AnimatedCanvas),
			new FrameworkPropertyMetadata(
				Double.NaN,
				OnPositionPropertyChanged
			),
			new ValidateValueCallback(ValidationHelper.ValidateDoubleIsNumberOrNaN)
		);
		
		/// <summary>
		/// Identifies the <see cref="AnimatedCanvas.Top"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached(
			"Top",
			typeof(double),
			typeof(AnimatedCanvas),
			new FrameworkPropertyMetadata(
				Double.NaN,
				OnPositionPropertyChanged
			),
			new ValidateValueCallback(ValidationHelper.ValidateDoubleIsNumberOrNaN)
		);

		/// <summary>
		/// Occurs when a positioning property value is changed.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> whose property is changed.</param>
		/// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
		private static void OnPositionPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
			UIElement element = obj as UIElement;
			if (element == null)
				return;

			// Invalidate the arrange of the parent panel
			PanelBase panel = VisualTreeHelper.GetParent(element) as PanelBase;
			if (panel == null)
				return;

			panel.InvalidateArrange();
		}
		
		/// <summary>
		/// Arranges the elements.
		/// </summary>
		/// <param name="elements">The elements to arrange.</param>
		/// <param name="finalSize">The final size of the panel.</param>
		/// <returns>The size of the panel.</returns>
		public override Size ArrangeElements(IList<UIElement> elements, Size finalSize) {
			if (elements == null) throw new ArgumentNullException(nameof(elements));

			bool isLayoutUpdatePending = this.IsLayoutUpdatePending;
			IsLayoutUpdatePending = false;

			foreach (UIElement child in elements) {
				if (child != null) {
					double x = Double.NaN;
					double y = Double.NaN;

					// Determine the actual child size
					Size childSize = child.DesiredSize;

					// Position X value
					x = GetLeft(child);
					if (Double.IsNaN(x)) {
						x = GetRight(child);
						if (Double.IsNaN(x))
							x = 0.0;
						else
							x = finalSize.Width - childSize.Width - x;
					}

					// Position Y value
					y = GetTop(child);
					if (Double.IsNaN(y)) {
						y = GetBottom(child);
						if (Double.IsNaN(y))
							y = 0.0;
						else
							y = finalSize.Height - childSize.Height - y;
					}

					// Set the final position
					var arrangeState = new ArrangeState(child, false, isLayoutUpdatePending);
					arrangeState.ArrangeRect = new Rect(x, y, childSize.Width, childSize.Height);
					SetArrangeState(child, arrangeState);
				}
			}

			return finalSize;
		}
		
		// Attached properties
		/// <summary>
		/// Gets the value of the <see cref="AnimatedCanvas.Bottom"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> for which the <see cref="AnimatedCanvas.Bottom"/> attached property value is returned.</param>
		/// <returns>The value of the <see cref="AnimatedCanvas.Bottom"/> attached property.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		[AttachedPropertyBrowsableForChildren()]
		public static double GetBottom(UIElement element) {
			if (element == null) throw new System.ArgumentNullException(nameof(element));
			return (double)element.GetValue(AnimatedCanvas.BottomProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="AnimatedCanvas.Bottom"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> on which to set the <see cref="AnimatedCanvas.Bottom"/> attached property.</param>
		/// <param name="value">The value.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetBottom(UIElement element, double value) {
			if (element == null)
				throw new System.ArgumentNullException(nameof(element));

			element.SetValue(AnimatedCanvas.BottomProperty, value);
		}

		/// <summary>
		/// Gets the geometry used to define the layout clip for the panel where layout is dependent on specified bounds.
		/// </summary>
		/// <param name="layoutSlotSize">The slot size.</param>
		/// <returns>
		/// A geometry object, used to define the layout clip. 
		/// </returns>
		/// <remarks>
		/// This method returns a <see cref="RectangleGeometry"/>, based on the <see cref="PanelBase.RenderSize"/>, when <see cref="PanelBase.ClipToBounds"/> is <see langword="true"/>; otherwise, it returns <see langword="null"/>.
		/// </remarks>
		protected override Geometry GetLayoutClip(Size layoutSlotSize) {
			if (this.ClipToBounds)
				return new RectangleGeometry(new Rect(this.RenderSize));
			else
				return null;
		}

		/// <summary>
		/// Gets the value of the <see cref="Left"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> for which the <see cref="Left"/> attached property value is returned.</param>
		/// <returns>The value of the <see cref="Left"/> attached property.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		[AttachedPropertyBrowsableForChildren()]
		public static double GetLeft(UIElement element) {
			if (element == null) throw new System.ArgumentNullException(nameof(element));
			return (double)element.GetValue(LeftProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="Left"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> on which to set the <see cref="Left"/> attached property.</param>
		/// <param name="value">The value.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetLeft(UIElement element, double value) {
			if (element == null)
				throw new System.ArgumentNullException(nameof(element));

			element.SetValue(AnimatedCanvas.LeftProperty, value);
		}
		
		/// <summary>
		/// Measures the elements.
		/// </summary>
		/// <param name="elements">The elements to measure.</param>
		/// <param name="availableSize">The available size for the panel.</param>
		/// <returns>The resulting desired size most appropriate for the panel.</returns>
		public override Size MeasureElements(IList<UIElement> elements, Size availableSize)
		{
			if (elements == null) throw new ArgumentNullException(nameof(elements));

			// Canvas allows its children to be of any desired size
			foreach (UIElement child in elements)
				if (child != null)
					child.Measure(emptySize);
			
			return new Size();
		}

		/// <summary>
		/// Gets the value of the <see cref="AnimatedCanvas.Right"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> for which the <see cref="AnimatedCanvas.Right"/> attached property value is returned.</param>
		/// <returns>The value of the <see cref="AnimatedCanvas.Right"/> attached property.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		[AttachedPropertyBrowsableForChildren()]
		public static double GetRight(UIElement element) {
			if (element == null) throw new System.ArgumentNullException(nameof(element));
			return (double)element.GetValue(AnimatedCanvas.RightProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="AnimatedCanvas.Right"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> on which to set the <see cref="AnimatedCanvas.Right"/> attached property.</param>
		/// <param name="value">The value.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetRight(UIElement element, double value) {
			if (element == null)
				throw new System.ArgumentNullException(nameof(element));

			element.SetValue(AnimatedCanvas.RightProperty, value);
		}
		
		/// <summary>
		/// Gets the value of the <see cref="AnimatedCanvas.Top"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> for which the <see cref="AnimatedCanvas.Top"/> attached property value is returned.</param>
		/// <returns>The value of the <see cref="AnimatedCanvas.Top"/> attached property.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		[AttachedPropertyBrowsableForChildren()]
		public static double GetTop(UIElement element) {
			if (element == null) throw new System.ArgumentNullException(nameof(element));
			return (double)element.GetValue(AnimatedCanvas.TopProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="AnimatedCanvas.Top"/> attached property.
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> on which to set the <see cref="AnimatedCanvas.Top"/> attached property.</param>
		/// <param name="value">The value.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetTop(UIElement element, double value) {
			if (element == null)
				throw new System.ArgumentNullException(nameof(element));

			element.SetValue(AnimatedCanvas.TopProperty, value);
		}
	}
}
