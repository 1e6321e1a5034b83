using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Converter
{
	/// <summary>
	/// Converts a <see cref="StandardMessageType"/> enumeration value into an <see cref="BitmapImage"/> instance.
	/// </summary>
	public class MessageTypeToImageConverter : System.Windows.Data.IValueConverter
	{
		/// <summary>
		/// Converts the given <see cref="StandardMessageType"/> enumeration value into an <see cref="BitmapImage"/> instance.
		/// </summary>
		/// <param name="value">The <see cref="StandardMessageType"/> enumeration value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
		/// Returns the resulting <see cref="BitmapImage"/> instance.
		/// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// returning just an empty BitmapImage since we can't seem to access
			// any of the applications resources in design mode...
			if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
			{
				// The metadata default is read because no element is at hand. It is true only
				// inside the designer, so at run time the switch below always runs.
				return new System.Windows.Media.Imaging.BitmapImage();
			}

			// The value must be a StandardMessageType; any other type makes the cast throw. A kind
			// with no case returns null, so no icon is shown.
			switch ((StandardMessageType)value)
			{
				case StandardMessageType.Info:
					// The pack-style relative URIs point at images compiled into this assembly.
					// Renaming the assembly or moving the images breaks them.
					return new BitmapImage(new Uri(@"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;Component/Images/information2_16.png", UriKind.Relative));
				case StandardMessageType.Warning:
					return new BitmapImage(new Uri(@"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;Component/Images/Warning_16.png", UriKind.Relative));
				case StandardMessageType.Error:
					return new BitmapImage(new Uri(@"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;Component/Images/Error_16.png", UriKind.Relative));
				default:
					return null;
			}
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
			throw new NotImplementedException();
		}
	}
}
