/*
 * Builds the default label layout for a chart or gauge type. It starts from one shared set of
 * values (label on top, top-aligned centred text that wraps and trims at a word with an ellipsis,
 * font size 20, label size 10 percent, white-smoke text) and then overrides a few of them per
 * control type. Each call returns a new LabelOptions object, so a caller can change it without
 * affecting other widgets.
 */
using System.Windows;
using System.Windows.Media;

using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Components.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
    internal class LabelOptionsHelper {
        public static LabelOptions GetDefaultLabelOptions(AnalyseControlType analyseControlType) {
            LabelOptions labelOptions = new LabelOptions {
                LabelOrientation = LabelOrientation.Top,
                LabelTextVerticalAlignment = VerticalAlignment.Top,
                LabelTextHorizontalAlignment = TextAlignment.Center,
                LabelTextWrapping = TextWrapping.Wrap,
                LabelTextTrimming = TextTrimming.WordEllipsis,
                LabelFontSize = 20,
                LabelSizePercent = 10,
                LabelFontFamily = new System.Windows.Media.FontFamily(),
                LabelFontColor = System.Windows.Media.Brushes.WhiteSmoke
            };

            // Only Bullet and LinearGaugeVertical change the layout: both move the label to the
            // left and raise its size to 80 percent. Bullet also centres the text vertically and
            // left-aligns it, while the vertical gauge keeps the default alignment. CircularGauge,
            // DigitalGauge and LinearGaugeHorizontal assign values equal to the defaults.
            // LineChart, BarChart and any type not listed keep the defaults unchanged.
            switch (analyseControlType) {
                case AnalyseControlType.Bullet:
                    labelOptions.LabelOrientation = LabelOrientation.Left;
                    labelOptions.LabelTextVerticalAlignment = VerticalAlignment.Center;
                    labelOptions.LabelTextHorizontalAlignment = TextAlignment.Left;
                    labelOptions.LabelSizePercent = 80;
                    break;
                case AnalyseControlType.CircularGauge:
                    labelOptions.LabelSizePercent = 10;
                    break;
                case AnalyseControlType.DigitalGauge:
                    labelOptions.LabelSizePercent = 10;
                    break;
                case AnalyseControlType.LinearGaugeHorizontal:
                    labelOptions.LabelOrientation = LabelOrientation.Top;
                    labelOptions.LabelSizePercent = 10;
                    break;
                case AnalyseControlType.LinearGaugeVertical:
                    labelOptions.LabelOrientation = LabelOrientation.Left;
                    labelOptions.LabelSizePercent = 80;
                    break;
                case AnalyseControlType.LineChart:
                    break;
                case AnalyseControlType.BarChart:
                    break;
            }
            return labelOptions;
        }
    }
}
