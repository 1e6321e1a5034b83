using System;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Converts empty strings to null.
	/// </summary>
	[ValueConversion(typeof(string), typeof(object))]
	public class StringEmptyToNullConverter : IValueConverter {
		/// <summary>
		/// One shared instance serves every binding, which works because the converter holds no
		/// state.
		/// </summary>
		private static readonly StringEmptyToNullConverter instance = new StringEmptyToNullConverter();

		/// <summary>
		/// Returns the global <see cref="StringEmptyToNullConverter" />.
		/// </summary>
		public static StringEmptyToNullConverter Instance {
			get { return instance; }
		}

		/// <summary>
		/// Returns null if the value is an empty string.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>Returns null if the value is an empty string; otherwise the value.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var strValue = value as string;
			if (strValue != null) {
				// Only a zero-length string maps to null; whitespace and non-string values pass
				// through unchanged.
				if (strValue.Length == 0) return null;
			}

			return value;
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A  converted value.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A null target value becomes an empty string, so a cleared field round-trips back to
			// the source's empty text.
			if (value == null) return String.Empty;
			return value;
		}

	}
}
