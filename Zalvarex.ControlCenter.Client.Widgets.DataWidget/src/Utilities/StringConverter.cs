using System;
using System.Windows.Data;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
	/// <summary>
	/// Establish a possible binding between a list of individual string values and
	/// a single string text in XAML only
	/// </summary>
	public class StringConverter : IMultiValueConverter {
		/// <summary>
		/// Joins the values with a leading space, e.g. "a" and "b" give " a b"; null values are
		/// skipped.
		/// </summary>
		public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string strReturn = "";

			foreach (object value in values) {
				if (value != null) {
					// An unset binding value clears everything built so far, and later values are
					// still appended.
					if (value.ToString() == "{DependencyProperty.UnsetValue}") {
						strReturn = "";
					}
					else {
						strReturn = strReturn + " " + value.ToString();
					}
				}
			}
			return strReturn;
		}

		public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			string strRetValue = (string)value;
			// The joined text starts with a space, so that leading space is dropped before
			// splitting to keep one item per joined value.
			if (strRetValue.Length > 0 && strRetValue[0] == ' ') {
				strRetValue = strRetValue.Substring(1);
			}
			return strRetValue.Split(' ');
		}
	}
}
