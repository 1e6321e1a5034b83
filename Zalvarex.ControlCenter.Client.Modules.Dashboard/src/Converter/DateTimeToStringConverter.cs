/*
 * Turns a bound DateTime into display text for WPF bindings, with the converter parameter choosing
 * the format. It works one way only: any input it cannot format gives an empty string, and
 * converting back throws.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Converter
{
    using System.Windows.Data;
    using System.Globalization;

    public class DateTimeToStringConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// A null value, a null or unknown parameter, or a failed format all return the empty
        /// string set first.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string dateTime = string.Empty;

            if (value != null)
                switch ((string)parameter)
                {
                    case "shortDate":
                        try
                        {
                            // If value is not a boxed DateTime, the cast throws; the message goes
                            // to the console and the result stays empty.
                            dateTime = ((DateTime)value).ToShortDateString();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                        break;

                    case "longDateTime":
                        try
                        {
                            dateTime = ((DateTime)value).ToString();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                        break;

                    case "longTime":
                        try
                        {
                            dateTime = ((DateTime)value).ToLongTimeString();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                        break;
                }

            return dateTime;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only OneWay or OneTime bindings can use this converter, since writing a value back
            // reaches this throw.
            throw new NotSupportedException();
        }

        #endregion
    }
}
