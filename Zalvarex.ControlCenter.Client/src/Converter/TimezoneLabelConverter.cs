/*
 * Renders a time zone as Resources.LabelTimezone text for a string binding target. In the designer
 * it shows the machine's local zone; at run time it shows the bound zone's display name, or
 * Resources.TextUnknownTimezone when the value is null. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;
using System.ComponentModel;
using Zalvarex.ControlCenter.Client.Properties;

namespace Zalvarex.ControlCenter.Client.Converter {
    [ValueConversion(typeof(TimeZone), typeof(string))]
    class TimezoneLabelConverter : IValueConverter {

        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture) {
            // The designer branch uses TimeZoneInfo.Local, so the preview shows the local zone's
            // DisplayName rather than a placeholder.
            if (DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue.Equals(true)) {
                return string.Format(Resources.LabelTimezone, TimeZoneInfo.Local.DisplayName);
            }

            if (targetType != typeof(string)) {
                throw new InvalidOperationException("The target must be a string");
            }

            // The bound value is cast to TimeZoneInfo; null passes the cast and takes the
            // unknown-zone text below.
            TimeZoneInfo timezone = ((TimeZoneInfo)value);
            if (timezone != null) {
                return string.Format(Resources.LabelTimezone, timezone.DisplayName);
            } else {
                return string.Format(Resources.LabelTimezone, Resources.TextUnknownTimezone);
            }
        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
