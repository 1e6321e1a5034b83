using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Converts the IsChecked property to a LedState.
	/// </summary>
	public class BooleanToLedStateConverter : IValueConverter {

		private LedState falseState;
		private LedState trueState;

		/// <summary>
		/// Gets or sets the LedState associated with the IsChecked property value false.
		/// </summary>
		public LedState FalseState {
			get { return falseState; }
			set { falseState = value; }
		}

		/// <summary>
		/// Gets or sets the LedState associated with the IsChecked property value true.
		/// </summary>
		public LedState TrueState {
			get { return trueState; }
			set { trueState = value; }
		}

		#region IValueConverter Members

		/// <summary>
		/// Converts a IsChecked property value to a LedState.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (value is bool?) {
				bool? toggleState = (bool?)value;

				// Set the value based upon the toggle state
				if (toggleState.Value) {
					return TrueState;
				} else {
					return FalseState;
				}
			} else {
				return FalseState;
			}
		}

		/// <summary>
		/// Converts a LedState to the IsChecked property value.
		/// </summary>
		/// <param name="value">The value produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (value is LedState) {
				return TrueState == (LedState)value;
			} else {
				return false;
			}
		}

		#endregion
	}
}
