// Own type of the tree list view: the converter of the header's IsMouseOverSplitter binding.
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Converts several <see cref="bool"/> values to <see langword="true"/> when at least one of them is <see langword="true"/>.
	/// </summary>
	public class BooleanOrConverter : IMultiValueConverter {

		/// <summary>Returns whether any of the values is <see langword="true"/>.</summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if (values != null) {
				foreach (object value in values) {
					if ((value is bool) && (bool)value) return true;
				}
			}
			return false;
		}

		/// <summary>Not supported.</summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
