using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {

	/// <summary>
	/// Provides the base of the animated panels: a derived panel measures its elements and records where each one goes
	/// in an <see cref="ArrangeState"/>; this base arranges the elements there and animates the change (entering elements
	/// fade in, moved elements slide from their previous place).
	/// </summary>
	public abstract class PanelBase : Panel {

		/// <summary>
		/// The measure constraint that leaves an element free to take any size.
		/// </summary>
		protected static readonly Size emptySize = new Size(double.PositiveInfinity, double.PositiveInfinity);

		/// <summary>
		/// The duration of the arrange animations.
		/// </summary>
		private static readonly Duration animationDuration = new Duration(TimeSpan.FromMilliseconds(300));

		/// <summary>
		/// Identifies the ArrangeState attached dependency property.
		/// </summary>
		public static readonly DependencyProperty ArrangeStateProperty = DependencyProperty.RegisterAttached("ArrangeState", typeof(ArrangeState), typeof(PanelBase), new FrameworkPropertyMetadata(null));

		private bool isLayoutUpdatePending;

		/// <summary>
		/// Gets or sets whether a setting of the panel's layout changed since the last arrange pass.
		/// </summary>
		public bool IsLayoutUpdatePending {
			get { return this.isLayoutUpdatePending; }
			set { this.isLayoutUpdatePending = value; }
		}

		/// <summary>
		/// Returns the arrange state of an element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The <see cref="ArrangeState"/> of the element, or null if it has not been arranged yet.</returns>
		public static ArrangeState GetArrangeState(UIElement element) {
			if (element == null) throw new ArgumentNullException("element");
			return (ArrangeState)element.GetValue(ArrangeStateProperty);
		}

		/// <summary>
		/// Sets the arrange state of an element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="value">The <see cref="ArrangeState"/>.</param>
		public static void SetArrangeState(UIElement element, ArrangeState value) {
			if (element == null) throw new ArgumentNullException("element");
			element.SetValue(ArrangeStateProperty, value);
		}

		/// <summary>
		/// Sets the <see cref="ArrangeState"/> of each element for the given final size.
		/// </summary>
		/// <param name="elements">The elements to arrange.</param>
		/// <param name="finalSize">The final area for the panel.</param>
		/// <returns>The size used.</returns>
		public abstract Size ArrangeElements(IList<UIElement> elements, Size finalSize);

		/// <summary>
		/// Measures the elements.
		/// </summary>
		/// <param name="elements">The elements to measure.</param>
		/// <param name="availableSize">The available size.</param>
		/// <returns>The desired size of the panel.</returns>
		public abstract Size MeasureElements(IList<UIElement> elements, Size availableSize);

		/// <inheritdoc/>
		protected override Size MeasureOverride(Size availableSize) {
			return this.MeasureElements(new UIElementCollectionWrapper(this.InternalChildren), availableSize);
		}

		/// <inheritdoc/>
		protected override Size ArrangeOverride(Size finalSize) {
			IList<UIElement> elements = new UIElementCollectionWrapper(this.InternalChildren);
			Size size = this.ArrangeElements(elements, finalSize);

			foreach (UIElement element in elements) {
				if (element == null)
					continue;
				ArrangeState state = GetArrangeState(element);
				if (state == null) {
					element.Arrange(new Rect(element.DesiredSize));
					continue;
				}
				element.Arrange(state.ArrangeRect);
				Animate(element, state);
			}
			return size;
		}

		/// <summary>
		/// Starts the animation that leads an element to its new arrangement.
		/// </summary>
		private static void Animate(UIElement element, ArrangeState state) {
			switch (state.ArrangeStatus) {
				case ArrangeStatus.Entering:
					AnimateToNaN(element, OpacityAnimationProxy.OpacityProperty, 0, 1);
					if (state.ArrangeFromPoint.HasValue) {
						AnimateToNaN(element, RenderTransformAnimationProxy.TranslateXProperty, state.ArrangeFromPoint.Value.X - state.ArrangeRect.X, 0);
						AnimateToNaN(element, RenderTransformAnimationProxy.TranslateYProperty, state.ArrangeFromPoint.Value.Y - state.ArrangeRect.Y, 0);
					}
					break;
				case ArrangeStatus.MovedLayout:
				case ArrangeStatus.MovedManual:
					double dx = state.PreviousArrangeRect.X - state.ArrangeRect.X;
					double dy = state.PreviousArrangeRect.Y - state.ArrangeRect.Y;
					if (DoubleHelper.AreClose(dx, 0) && DoubleHelper.AreClose(dy, 0))
						break;
					// Start from where the element is drawn now, which may be within a running slide
					AnimateToNaN(element, RenderTransformAnimationProxy.TranslateXProperty, dx + CurrentValue(element, RenderTransformAnimationProxy.TranslateXProperty), 0);
					AnimateToNaN(element, RenderTransformAnimationProxy.TranslateYProperty, dy + CurrentValue(element, RenderTransformAnimationProxy.TranslateYProperty), 0);
					break;
			}
		}

		private static double CurrentValue(UIElement element, DependencyProperty property) {
			double value = (double)element.GetValue(property);
			return double.IsNaN(value) ? 0 : value;
		}

		/// <summary>
		/// Animates a proxy property from one value to another; when the animation stops, the property falls back to its
		/// base value (NaN) and the proxy restores the element's own value.
		/// </summary>
		private static void AnimateToNaN(UIElement element, DependencyProperty property, double from, double to) {
			DoubleAnimation animation = new DoubleAnimation(from, to, animationDuration);
			animation.FillBehavior = FillBehavior.Stop;
			element.BeginAnimation(property, animation);
		}
	}
}
