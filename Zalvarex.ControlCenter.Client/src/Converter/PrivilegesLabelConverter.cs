/*
 * Formats a privilege count into Resources.LabelPrivileges for a binding. It uses the "- - -"
 * placeholder in the designer or while MainService reports no login, and the number otherwise;
 * ConvertBack always throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;
using System.ComponentModel;
using Zalvarex.ControlCenter.Client.Properties;
using Zalvarex.ControlCenter.Client.Model;

namespace Zalvarex.ControlCenter.Client.Converter {
    [ValueConversion(typeof(int), typeof(string))]
    class PrivilegesLabelConverter : IValueConverter {

        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture) {
            // The IsInDesignModeProperty metadata default is true only under a XAML designer, so
            // designer previews return here before the target type is checked.
            if (DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue.Equals(true)) {
                return string.Format(Resources.LabelPrivileges, "- - -");
            }

            if (targetType != typeof(string)) {
                throw new InvalidOperationException("The target must be a string");
            }

            // Login state is read from the shared MainService instance at each conversion, not
            // from the bound value.
            if (!MainService.Instance.IsLoggedIn) {
                return string.Format(Resources.LabelPrivileges, "- - -");
            }

            // Unboxing requires an int; for example, 3 becomes LabelPrivileges formatted with "3".
            int privileges = (int) value;
            return string.Format(Resources.LabelPrivileges, privileges.ToString());

        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
