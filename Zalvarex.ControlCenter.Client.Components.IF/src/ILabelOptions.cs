/*
 * Contract for label placement and text styling, built on WPF alignment, wrapping, trimming, font
 * and brush types. Each member can be both read and set, and LabelOptions implements it with
 * concrete defaults.
 */
using System.Windows;
using System.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface ILabelOptions
    {
        #region Properties

        LabelOrientation LabelOrientation { set; get; }
        TextAlignment LabelTextHorizontalAlignment { set; get; }
        VerticalAlignment LabelTextVerticalAlignment { set; get; }
        TextWrapping LabelTextWrapping { set; get; }
        TextTrimming LabelTextTrimming { set; get; }
        double LabelSizePercent { set; get; }
        double LabelFontSize { set; get; }
        FontFamily LabelFontFamily { set; get; }
        Brush LabelFontColor { set; get; }

        #endregion
    }
}
