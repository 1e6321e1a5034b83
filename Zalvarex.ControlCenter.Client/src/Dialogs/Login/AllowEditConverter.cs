/*
 * Turns two bound boolean values into one edit flag: true only when both values are false, and
 * always true inside the designer. ConvertBack throws, so this converter suits one-way bindings
 * only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;
using System.Windows;


namespace Zalvarex.ControlCenter.Client.Dialogs.Login
{
    public class AllowEditConverter : IMultiValueConverter
    {
        /// ######################################################################
        public object Convert(object[] values, Type targetType, object parameter,
            CultureInfo culture)
        {
            // In the designer the bound values may not exist yet, so the converter returns true
            // there instead of reading the array.
            if((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return true;
            }

            // Needs at least two boolean values. For example, (false, false) gives true, and
            // (true, false) or (false, true) gives false.
            return !(bool)values[0] && !(bool)values[1];
        }

        /// ######################################################################
        public object[] ConvertBack(object value, 
            Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
