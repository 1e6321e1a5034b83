/*
 * Formats a service UserInfo into Resources.LabelUser using its UserName. It falls back to "- - -"
 * in the designer or when no user is bound; ConvertBack is unsupported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;
using System.ComponentModel;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;
using Zalvarex.ControlCenter.Client.Properties;

namespace Zalvarex.ControlCenter.Client.Converter {
    [ValueConversion(typeof(UserInfo), typeof(string))]
    class UserLabelConverter : IValueConverter {

        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture) {
            // The IsInDesignModeProperty default-metadata check is true only inside a XAML
            // designer, giving a placeholder preview.
            if (DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue.Equals(true)) {
                return string.Format(Resources.LabelUser, "- - -");
            }

            // The target type must be exactly object; any other type throws with the message
            // shown.
            if (targetType != typeof(object)) {
                throw new InvalidOperationException("The target must be a string");
            }

            // A null user, for example before login, passes the cast and produces the placeholder
            // label.
            UserInfo user = ((UserInfo)value);
            if (user != null) {
                return string.Format(Resources.LabelUser, user.UserName);
            } else {
                return string.Format(Resources.LabelUser, "- - -");
            }
        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
