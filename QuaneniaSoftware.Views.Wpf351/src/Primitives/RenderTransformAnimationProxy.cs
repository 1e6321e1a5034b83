using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Views.Primitives {
	/// <summary>
	/// Provides an animation proxy and utility methods for a render transform that is applied to an element.
	/// </summary>
	public sealed class RenderTransformAnimationProxy : DependencyObject {

		/// <summary>
		/// Identifies the <c>Angle</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty AngleProperty = DependencyProperty.RegisterAttached("Angle", typeof(double), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(double.NaN, RenderTransformAnimationProxy.OnTransformPropertyChanged));
		private static readonly DependencyProperty OverridenTransformProperty = DependencyProperty.RegisterAttached("OverridenTransform", typeof(Settable<Transform>), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>ScaleX</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleXProperty = DependencyProperty.RegisterAttached("ScaleX", typeof(double), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(double.NaN, RenderTransformAnimationProxy.OnTransformPropertyChanged));
		/// <summary>
		/// Identifies the <c>ScaleY</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleYProperty = DependencyProperty.RegisterAttached("ScaleY", typeof(double), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(double.NaN, RenderTransformAnimationProxy.OnTransformPropertyChanged));
		private static readonly DependencyProperty TransformGroupProperty = DependencyProperty.RegisterAttached("TransformGroup", typeof(TransformGroup), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>TranslateX</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty TranslateXProperty = DependencyProperty.RegisterAttached("TranslateX", typeof(double), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(double.NaN, RenderTransformAnimationProxy.OnTransformPropertyChanged));
		/// <summary>
		/// Identifies the <c>TranslateY</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty TranslateYProperty = DependencyProperty.RegisterAttached("TranslateY", typeof(double), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(double.NaN, RenderTransformAnimationProxy.OnTransformPropertyChanged));
		/// <summary>
		/// Identifies the <c>UniformScale</c> attached dependency property.
		/// </summary>
		public static readonly DependencyProperty UniformScaleProperty = DependencyProperty.RegisterAttached("UniformScale", typeof(double), typeof(RenderTransformAnimationProxy), new FrameworkPropertyMetadata(double.NaN, RenderTransformAnimationProxy.OnTransformPropertyChanged));

		/// <summary>
		/// Called when the transform property has changed.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private static void OnTransformPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// Get the element
			UIElement element = d as UIElement;
			if (element == null)
				return;

			// Get the angle value
			double angleValue = RenderTransformAnimationProxy.GetAngle(element);

			// Get the individual scale values
			double scaleXValue = RenderTransformAnimationProxy.GetScaleX(element);
			double scaleYValue = RenderTransformAnimationProxy.GetScaleY(element);

			// Get the uniform scale value
			double uniformScaleValue = RenderTransformAnimationProxy.GetUniformScale(element);

			// Get the translate values
			double translateXValue = RenderTransformAnimationProxy.GetTranslateX(element);
			double translateYValue = RenderTransformAnimationProxy.GetTranslateY(element);

			// Get any saved renderer value
			Settable<Transform> savedValue = RenderTransformAnimationProxy.GetOverridenTransform(element);

			// If any value is set on this element...
			if (!double.IsNaN(angleValue) || !double.IsNaN(scaleXValue) || !double.IsNaN(scaleYValue) || !double.IsNaN(uniformScaleValue) || !double.IsNaN(translateXValue) || !double.IsNaN(translateYValue)) {
				// If there has not been a transform value saved yet, save it
				if (savedValue == null) {
					RenderTransformAnimationProxy.SetOverridenTransform(element, new Settable<Transform>(element.RenderTransform));
				}

				// See if we're using a transform group vs. discrete transforms
				TransformGroup group = RenderTransformAnimationProxy.GetTransformGroup(element);

				// Ensure we can get/create the proper transforms
				RotateTransform rotateTransform = null;
				ScaleTransform scaleTransform = null;
				TranslateTransform translateTransform = null;

				if (group == null) {
					rotateTransform = new RotateTransform();
					scaleTransform = new ScaleTransform();
					translateTransform = new TranslateTransform();

					group = new TransformGroup();
					if (element.RenderTransform != null)
						group.Children.Add(element.RenderTransform);
					group.Children.Add(rotateTransform);
					group.Children.Add(scaleTransform);
					group.Children.Add(translateTransform);

					RenderTransformAnimationProxy.SetTransformGroup(element, group);
				}
				else {
					if (group.Children.Count == 4) {
						rotateTransform = group.Children[1] as RotateTransform;
						scaleTransform = group.Children[2] as ScaleTransform;
						translateTransform = group.Children[3] as TranslateTransform;
					}
					else if (group.Children.Count == 3) {
						rotateTransform = group.Children[0] as RotateTransform;
						scaleTransform = group.Children[1] as ScaleTransform;
						translateTransform = group.Children[2] as TranslateTransform;
					}
				}

				// Setup the rotation
				if (rotateTransform != null) {
					rotateTransform.Angle = !double.IsNaN(angleValue) ? angleValue : 0;

					FrameworkElement frameworkElement = element as FrameworkElement;
					if (frameworkElement != null) {
						rotateTransform.CenterX = frameworkElement.ActualWidth / 2;
						rotateTransform.CenterY = frameworkElement.ActualHeight / 2;
					}
				}

				// Setup the scale
				if (scaleTransform != null) {
					// Multiply the uniform scale value with the individual scale values
					if (double.IsNaN(uniformScaleValue)) {
						if (double.IsNaN(scaleXValue))
							scaleXValue = 1;

						if (double.IsNaN(scaleYValue))
							scaleYValue = 1;
					}
					else {
						scaleXValue = uniformScaleValue * (double.IsNaN(scaleXValue) ? 1 : scaleXValue);
						scaleYValue = uniformScaleValue * (double.IsNaN(scaleYValue) ? 1 : scaleYValue);
					}

					scaleTransform.ScaleX = scaleXValue;
					scaleTransform.ScaleY = scaleYValue;

					FrameworkElement frameworkElement = element as FrameworkElement;
					if (frameworkElement != null) {
						scaleTransform.CenterX = frameworkElement.ActualWidth / 2;
						scaleTransform.CenterY = frameworkElement.ActualHeight / 2;
					}
				}

				// Setup the translate
				if (translateTransform != null) {
					translateTransform.X = !double.IsNaN(translateXValue) ? translateXValue : 0;
					translateTransform.Y = !double.IsNaN(translateYValue) ? translateYValue : 0;
				}

				// Update the transform
				element.RenderTransform = group;
			}
			else {
				// If the value was overriden, reset the original value
				if (savedValue != null) {
					element.ClearValue(UIElement.RenderTransformProperty);
					if (element.RenderTransform != savedValue.Value)
						element.RenderTransform = savedValue.Value;
					RenderTransformAnimationProxy.SetOverridenTransform(element, null);
				}
			}
		}

		/// <summary>
		/// Gets the saved overriden transform.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The saved overriden transform or null if it doesn't exist.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		private static Settable<Transform> GetOverridenTransform(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (Settable<Transform>)element.GetValue(RenderTransformAnimationProxy.OverridenTransformProperty);
		}

		/// <summary>
		/// Sets an overriden transform so that it can be retrieved for a <c>null</c> value later.
		/// </summary>
		/// <param name="element">The element to which the value will be saved.</param>
		/// <param name="value">The value to save.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		private static void SetOverridenTransform(UIElement element, Settable<Transform> value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.OverridenTransformProperty, value);
		}

		/// <summary>
		/// Gets the transform group.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The transform group.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		private static TransformGroup GetTransformGroup(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (TransformGroup)element.GetValue(RenderTransformAnimationProxy.TransformGroupProperty);
		}

		/// <summary>
		/// Sets the transform group.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		private static void SetTransformGroup(UIElement element, TransformGroup value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.TransformGroupProperty, value);
		}

		/// <summary>
		/// Gets the angle value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The angle value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetAngle(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(RenderTransformAnimationProxy.AngleProperty);
		}

		/// <summary>
		/// Sets the angle value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetAngle(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.AngleProperty, value);
		}

		/// <summary>
		/// Gets the scale X value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The scale X value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetScaleX(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(RenderTransformAnimationProxy.ScaleXProperty);
		}

		/// <summary>
		/// Sets the scale X value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetScaleX(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.ScaleXProperty, value);
		}

		/// <summary>
		/// Gets the scale Y value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The scale Y value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetScaleY(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(RenderTransformAnimationProxy.ScaleYProperty);
		}

		/// <summary>
		/// Sets the scale Y value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetScaleY(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.ScaleYProperty, value);
		}

		/// <summary>
		/// Gets the translate X value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The translate X value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetTranslateX(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(RenderTransformAnimationProxy.TranslateXProperty);
		}

		/// <summary>
		/// Sets the translate X value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetTranslateX(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.TranslateXProperty, value);
		}

		/// <summary>
		/// Gets the translate Y value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The translate Y value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetTranslateY(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(RenderTransformAnimationProxy.TranslateYProperty);
		}

		/// <summary>
		/// Sets the translate Y value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetTranslateY(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.TranslateYProperty, value);
		}

		/// <summary>
		/// Gets the uniform scale value.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The uniform scale value.</returns>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static double GetUniformScale(UIElement element) {
			if (element == null)
				throw new ArgumentNullException("element");
			return (double)element.GetValue(RenderTransformAnimationProxy.UniformScaleProperty);
		}

		/// <summary>
		/// Sets the uniform scale value.
		/// </summary>
		/// <param name="element">The element for which the value is set.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="ArgumentNullException"><c>element</c> is <c>null</c></exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetUniformScale(UIElement element, double value) {
			if (element == null)
				throw new ArgumentNullException("element");
			element.SetValue(RenderTransformAnimationProxy.UniformScaleProperty, value);
		}

	}
}
