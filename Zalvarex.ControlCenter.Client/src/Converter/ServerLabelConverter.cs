/*
 * Combines a server name and a server version from a multi-binding into one label. It picks
 * LabelServerAndVersion when both are present, LabelServer with just the name when the version is
 * null, and LabelServer with "- - -" when there is no name.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;
using System.ComponentModel;
using Zalvarex.ControlCenter.Client.Properties;

namespace Zalvarex.ControlCenter.Client.Converter {
    class ServerLabelConverter : IMultiValueConverter {

        public object Convert(object[] values, Type targetType, Object parameter, CultureInfo culture) {
            if (DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue.Equals(true)) {
                return string.Format(Resources.LabelServer, "- - -");
            }

            // values must hold at least two entries: index 0 a string or null, index 1 a Version
            // or null; any other type fails the cast.
            string server = (string)values[0];
            Version version = (Version) values[1];

            // For example, "srv01" with a null version gives LabelServer with "srv01". A null name
            // gives the placeholder even when a version is present.
            if (server != null && version != null) {
                return string.Format(Resources.LabelServerAndVersion, server, version);
            } else if (server != null) {
                return string.Format(Resources.LabelServer, server);
            } else {
                return string.Format(Resources.LabelServer, "- - -");
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, Object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
