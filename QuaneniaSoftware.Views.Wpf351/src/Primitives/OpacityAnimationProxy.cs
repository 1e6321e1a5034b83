using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {
	/// <summary>
	/// Provides an animation proxy for animating the opacity of an element.
	/// </summary>
	public sealed class OpacityAnimationProxy : DependencyObject {

		/// <summary>
		/// Identifies the <c>Opacity</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty OpacityProperty = DependencyProperty.RegisterAttached("Opacity", typeof(double), typeof(OpacityAnimationProxy), new FrameworkPropertyMetadata(double.NaN, OpacityAnimationProxy.OnPropertyChanged));
		private static readonly DependencyProperty OverridenOpacityProperty = DependencyProperty.RegisterAttached("OverridenOpacity", typeof(double?), typeof(OpacityAnimationProxy), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Called when the opacity property has changed.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// Get the element
			UIElement element = d as UIElement;
			if (element == null)
				return;

			// Get the value
			double value = GetOpacity(element);

			// If the value is NaN, clear or reset any saved value and stop
			if (double.IsNaN(value)) {
				// Get any saved value
				double? savedValue = GetOverridenOpacity(element);

				// If the value was overriden, reset the original value
				if (savedValue != null) {
					element.ClearValue(UIElement.OpacityProperty);
					if (element.Opacity != savedValue.Value)
						element.Opacity = savedValue.Value;
					SetOverridenOpacity(element, null);
				}
			}
			else {
				// We are overriding the original value, save it
				if (GetOverridenOpacity(element) == null)
					SetOverridenOpacity(element, element.Opacity);

				// Set the new opacity value
				element.Opacity = MathHelper.Range(value, 0, 1);
			}
		}

		/// <summary>
		/// Gets the saved override value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The saved override value or null if it doesn't exist.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		private static double? GetOverridenOpacity(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double?)element.GetValue(OpacityAnimationProxy.OverridenOpacityProperty);
		}

		/// <summary>
		/// Saves a value for the animation proxy.
		/// </summary>
		/// <param name="element">The element to which the value will be saved.</param>
		/// <param name="value">The value to save.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		private static void SetOverridenOpacity(UIElement element, double? value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(OpacityAnimationProxy.OverridenOpacityProperty, value);
		}

		/// <summary>
		/// Gets the opacity value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The opacity value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetOpacity(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(OpacityAnimationProxy.OpacityProperty);
		}

		/// <summary>
		/// Sets the opacity value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetOpacity(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(OpacityAnimationProxy.OpacityProperty, value);
		}

	}

}
