using System;
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Converter
{
    /// <summary>
    /// Converts the relative size of a label to an absolute value that can be used as the size for a grid row or column.
    /// </summary>
    public class LabelSizeConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Convert the double value to <see cref="GridLength"/> instance.
        /// </summary>
        /// <param name="value">The double value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Returns the resulting <see cref="GridLength"/> instance.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-double value throws InvalidCastException, and null throws
            // NullReferenceException. No check is made before the cast.
            double labelSize = (double)value;
            // Star sizing makes the value a share of the space, not pixels: a label of 1 next to
            // content of 3 takes a quarter of it.
            return new GridLength(labelSize, GridUnitType.Star);
        }

        /// <summary>
        /// Not used.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotImplementedException();
        }
    }
}
