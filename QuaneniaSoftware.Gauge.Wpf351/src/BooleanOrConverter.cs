using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	/// <summary>
	/// Converts several booleans to true when any of them is true.
	/// </summary>
	public class BooleanOrConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			return (values != null) && values.OfType<bool>().Any(value => value);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
