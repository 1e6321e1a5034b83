// Stand-in for the control suite's shared base: ancestor look-ups in the visual (and logical) tree.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QuaneniaSoftware.Windows.Media {
	/// <summary>Helpers for the visual tree.</summary>
	public static class VisualTreeHelperExtended {
		/// <summary>Returns the nearest ancestor of <paramref name="element"/> that is of <paramref name="ancestorType"/>, or null.</summary>
		public static DependencyObject GetAncestor(this DependencyObject element, Type ancestorType) {
			if (element == null)
				return null;
			return GetCurrentOrAncestor(GetParent(element), ancestorType);
		}

		/// <summary>Returns <paramref name="element"/> when it is of <paramref name="ancestorType"/>, else its nearest such ancestor, or null.</summary>
		public static DependencyObject GetCurrentOrAncestor(this DependencyObject element, Type ancestorType) {
			if (ancestorType == null)
				throw new ArgumentNullException("ancestorType");
			while (element != null) {
				if (ancestorType.IsInstanceOfType(element))
					return element;
				element = GetParent(element);
			}
			return null;
		}

		private static DependencyObject GetParent(DependencyObject element) {
			DependencyObject parent = null;
			if (element is Visual || element is Visual3D)
				parent = VisualTreeHelper.GetParent(element);
			if (parent == null)
				parent = LogicalTreeHelper.GetParent(element);
			if (parent == null) {
				FrameworkElement frameworkElement = element as FrameworkElement;
				if (frameworkElement != null)
					parent = frameworkElement.TemplatedParent;
			}
			return parent;
		}
	}
}
