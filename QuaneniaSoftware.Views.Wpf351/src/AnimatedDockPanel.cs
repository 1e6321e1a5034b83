namespace QuaneniaSoftware.Windows.Controls.Views {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using QuaneniaSoftware.Windows.Controls.Views.Primitives;

	/****************************************************************/
	/// <summary>
	/// Defines an area in which you can arrange child elements either horizontally or vertically, relative to each other.
	/// Arrangement animations are supported.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <see cref="AnimatedDockPanel"/> elements position child elements by using edge alignment, like the main window of an application.
	/// You can position several elements along any side of an <see cref="AnimatedDockPanel"/> element, and you can size the last child element to fill the remaining space in its container.
	/// </para>
	/// <para><strong>Event Ordering Guarantees</strong>
	/// <para>
	/// <see cref="E:System.Windows.FrameworkElement.Loaded" /> events can occur when an element is attached to a parent that is loaded.
	/// Therefore, the <see cref="E:System.Windows.FrameworkElement.Loaded" /> event order among a group of elements is not guaranteed to be child-to-parent order.
	/// </para></para>
	/// </remarks>
	public class AnimatedDockPanel : PanelBase {
		/// <summary>
		/// Identifies the <see cref="AnimatedDockPanel.DockProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DockProperty = DependencyProperty.RegisterAttached("Dock", typeof(Dock), typeof(AnimatedDockPanel), new FrameworkPropertyMetadata(Dock.Left, OnDockPropertyChanged));
		
		/// <summary>
		/// Identifies the <see cref="AnimatedDockPanel.LastChildFillProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LastChildFillProperty = DependencyProperty.Register("LastChildFill", typeof(bool), typeof(AnimatedDockPanel), new FrameworkPropertyMetadata(true, OnLastChildFillPropertyChanged));

		private static void OnDockPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArgs) {
			UIElement element = target as UIElement;
			if (element == null) return;

			// Retrieve the parent PanelBase
			PanelBase parentPanel = VisualTreeHelper.GetParent(element) as PanelBase;
			if (parentPanel == null) return;

			parentPanel.InvalidateMeasure();
		}
		private static void OnLastChildFillPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArgs) {
			AnimatedDockPanel targetPanel = target as AnimatedDockPanel;
			if (targetPanel == null) return;

			targetPanel.IsLayoutUpdatePending = true;
			targetPanel.InvalidateArrange();
		}

		/// <summary>
		/// Arranges the elements that will be displayed in the panel.
		/// </summary>
		/// <param name="elements">The elements in the panel.</param>
		/// <param name="finalSize">The size that this panel should use to arrange its children.</param>
		/// <returns>A <see cref="Size"/> that represents the size that is required to arrange child content.</returns>
		public override Size ArrangeElements(IList<UIElement> elements, Size finalSize) {
			if (elements == null) throw new ArgumentNullException("elements");

			bool lastChildFill = this.LastChildFill;
			bool isAnimationPending = this.IsLayoutUpdatePending;
			this.IsLayoutUpdatePending = false;

			int elementCount = elements.Count;
			double arrangeLeft = 0.0;
			double arrangeTop = 0.0;
			double arrangeRight = 0.0;
			double arrangeBottom = 0.0;

			// Position children
			for (int i = 0; i < elementCount; i++) {
				UIElement element = elements[i];
				if (element == null) continue;

				// Start with the space that remains unused by the previous children
				Rect rect = new Rect(arrangeLeft, arrangeTop, Math.Max(0.0, finalSize.Width - (arrangeLeft + arrangeRight)), Math.Max(0.0, finalSize.Height - (arrangeTop + arrangeBottom)));

				// The last child fills the remaining space, other children are sized for their dock style
				if ((i != (elementCount - 1)) || !lastChildFill) {
					switch (GetDock(element)) {
						case Dock.Left:
							rect.Width = element.DesiredSize.Width;
							arrangeLeft += rect.Width;
							break;

						case Dock.Top:
							rect.Height = element.DesiredSize.Height;
							arrangeTop += rect.Height;
							break;

						case Dock.Right:
							rect.Width = element.DesiredSize.Width;
							arrangeRight += rect.Width;
							rect.X = Math.Max(0.0, finalSize.Width - arrangeRight);
							break;

						case Dock.Bottom:
							rect.Height = element.DesiredSize.Height;
							arrangeBottom += rect.Height;
							rect.Y = Math.Max(0.0, finalSize.Height - arrangeBottom);
							break;
					}
				}

				// Set the arrangement state for the next render pass
				ArrangeState arrangeState = new ArrangeState(element, false, isAnimationPending);
				arrangeState.ArrangeRect = rect;
				SetArrangeState(element, arrangeState);
			} // Next child

			return finalSize;
		}

		/// <summary>
		/// Gets the value of the dock attached property as it is defined on the specified <see cref="UIElement"/>.
		/// </summary>
		/// <param name="element">The element to query the dock property value.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[AttachedPropertyBrowsableForChildren]
		public static Dock GetDock(UIElement element) {
			if (element == null) throw new ArgumentNullException("element");
			return (Dock)element.GetValue(DockProperty);
		}

		/// <summary>
		/// Sets the value of the dock attached property onto the specified <see cref="UIElement"/>.
		/// </summary>
		/// <param name="element">The element to set the dock property value.</param>
		/// <param name="value">The value to set.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetDock(UIElement element, Dock value) {
			if (element == null) throw new ArgumentNullException("element");
			element.SetValue(DockProperty, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the last element is automatically stretched.
		/// This is a dependency property.
		/// </summary>
		/// <value>The default is <c>true</c>, which indicates that the last element is resized.</value>
		public bool LastChildFill {
			get { return (bool)this.GetValue(LastChildFillProperty); }
			set { this.SetValue(LastChildFillProperty, value); }
		}

		/// <summary>
		/// Measures the child elements of a <see cref="PanelBase"/> in anticipation of arranging them during the <see cref="PanelBase.ArrangeElements"/> pass.
		/// </summary>
		/// <param name="elements">The child elements to measure.</param>
		/// <param name="availableSize">An upper limit <see cref="Size"/> that should not be exceeded.</param>
		/// <returns>A <see cref="Size"/> that represents the size that is required to arrange child content.</returns>
		public override Size MeasureElements(IList<UIElement> elements, Size availableSize) {
			if (elements == null) throw new ArgumentNullException("elements");

			double usedWidth = 0.0;
			double maximumUsedWidth = 0.0;
			double usedHeight = 0.0;
			double maximumUsedHeight = 0.0;
			int elementCount = elements.Count;

			// Measure children
			for (int i = 0; i < elementCount; i++) {
				UIElement element = elements[i];
				if (element == null) continue;
				
				// Measure each child, allowing remaining width for each child
				element.Measure(new Size(Math.Max(0.0, availableSize.Width - usedWidth), Math.Max(0.0, availableSize.Height - usedHeight)));

				// Determine the maximum total width/height populated
				Size elementDesiredSize = element.DesiredSize;
				switch (GetDock(element)) {
					case Dock.Left:
					case Dock.Right:
						maximumUsedHeight = Math.Max(maximumUsedHeight, usedHeight + elementDesiredSize.Height);
						usedWidth += elementDesiredSize.Width;
						break;

					case Dock.Top:
					case Dock.Bottom:
						maximumUsedWidth = Math.Max(maximumUsedWidth, usedWidth + elementDesiredSize.Width);
						usedHeight += elementDesiredSize.Height;
						break;
				}
			}

			// Calculate the required size to accomodate the items in the larger of the width/height, but leave the smaller dimension as what is required
			return new Size(Math.Max(maximumUsedWidth, usedWidth), Math.Max(maximumUsedHeight, usedHeight));
		}
	}
}
