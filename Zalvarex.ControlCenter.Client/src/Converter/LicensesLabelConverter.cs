/*
 * Turns a license count into the formatted Resources.LabelLicenses text for a binding. It shows
 * the "- - -" placeholder in the designer or while MainService reports no login, and the count
 * otherwise; converting back is not supported.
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
    class LicensesLabelConverter : IValueConverter {

        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture) {
            // The default value of IsInDesignModeProperty's metadata is true only inside a XAML
            // designer, so design-time previews get the placeholder before any other check runs.
            if (DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue.Equals(true)) {
                return string.Format(Resources.LabelLicenses, "- - -");
            }

            // Only string targets are accepted; any other binding target type throws.
            if (targetType != typeof(string)) {
                throw new InvalidOperationException("The target must be a string");
            }

            // Until login the bound count is ignored and the placeholder appears instead.
            if (!MainService.Instance.IsLoggedIn) {
                return string.Format(Resources.LabelLicenses, "- - -");
            }

            // The value must be a boxed int here; for example, 5 renders as LabelLicenses with "5"
            // filled in.
            int licenses = (int)value;
            return string.Format(Resources.LabelLicenses, licenses.ToString());
        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
