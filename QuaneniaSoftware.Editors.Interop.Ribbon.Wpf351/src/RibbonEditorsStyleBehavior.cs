#region References
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;
#endregion

namespace QuaneniaSoftware.Windows.Controls.Editors.Interop.Ribbon {
	/// <summary>
	/// Provides modifications to the WPF editors for improved usability within a Ribbon.
	/// </summary>
    public abstract class RibbonEditorsStyleBehavior {

		/// <summary>
		/// Identifies the <see cref="ApplyRibbonCompatibleStyles"/> attached property.
		/// </summary>
		public static readonly DependencyProperty ApplyRibbonCompatibleStylesProperty = DependencyProperty.RegisterAttached("ApplyRibbonCompatibleStyles", typeof(bool), typeof(RibbonEditorsStyleBehavior), new FrameworkPropertyMetadata(false, ApplyRibbonCompatibleStylesProperty_PropertyChanged));
		internal static readonly DependencyProperty IgnoreNextMouseCaptureProperty = DependencyProperty.RegisterAttached("IgnoreNextMouseCapture", typeof(bool), typeof(RibbonEditorsStyleBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		#region Private Methods

		#region ApplyRibbonCompatibleStylesProperty_PropertyChanged

		/// <summary>
		/// Called when the <see cref="ApplyRibbonCompatibleStyles"/> property is set.
		/// </summary>
		/// <param name="element">The dependency object.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void ApplyRibbonCompatibleStylesProperty_PropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e) {
			FrameworkElement frameworkElement = element as FrameworkElement;
			if (frameworkElement != null) {
				if ((bool)e.NewValue) {
					if (!frameworkElement.Resources.MergedDictionaries.Contains(RibbonEditorsResourceDictionary.Instance))
						frameworkElement.Resources.MergedDictionaries.Add(RibbonEditorsResourceDictionary.Instance);
				} else {
					frameworkElement.Resources.MergedDictionaries.Remove(RibbonEditorsResourceDictionary.Instance);
				}
			}
		}

		#endregion
		
		#endregion
		
		#region Public Static Methods

		#region GetApplyRibbonCompatibleStyles
		
		/// <summary>
		/// Gets a value indicating whether the ribbon compatible styles are applied from this element and onward.
		/// </summary>
		/// <param name="obj">The <see cref="UIElement"/> from which to get the attached property.</param>
		/// <returns>A value indicating whether the ribbon compatible styles are applied from this element and onward.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static bool GetApplyRibbonCompatibleStyles(UIElement obj) {
			if (obj == null)
				throw new System.ArgumentNullException("obj");
			
			return (bool)obj.GetValue(ApplyRibbonCompatibleStylesProperty);
		}
		
		#endregion
		
		#region SetApplyRibbonCompatibleStyles
		
		/// <summary>
		/// Sets a value indicating whether the ribbon compatible styles are applied from this element and onward.
		/// </summary>
		/// <param name="obj">The <see cref="UIElement"/> on which to set the attached property.</param>
		/// <param name="value">A value indicating whether the ribbon compatible styles are applied from this element and onward.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void SetApplyRibbonCompatibleStyles(UIElement obj, bool value) {
			if (obj == null)
				throw new System.ArgumentNullException("obj");
			
			obj.SetValue(ApplyRibbonCompatibleStylesProperty, value);
		}
		
		#endregion

		#region GetIgnoreNextMouseCapture
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal static bool GetIgnoreNextMouseCapture(UIElement obj) {
			if (obj == null)
				throw new System.ArgumentNullException("obj");
			return (bool)obj.GetValue(IgnoreNextMouseCaptureProperty);
		}
		#endregion

		#region SetIgnoreNextMouseCapture
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal static void SetIgnoreNextMouseCapture(UIElement obj, bool value) {
			if (obj == null)
				throw new System.ArgumentNullException("obj");

			obj.SetValue(IgnoreNextMouseCaptureProperty, value);
		}
		#endregion

		#endregion
	}
}
