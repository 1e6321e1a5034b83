/*
 * Plain settable bag of label settings whose field initialisers supply the defaults a fresh
 * instance reports. No setter validates or notifies, so any value, null included for the font
 * family and brush, is stored as given and callers must push changes to the label themselves.
 */
using System.Windows;
using System.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class LabelOptions:ILabelOptions
    {
        #region Properties

        /// <summary>
        /// Not initialised, so it starts at Left, the first LabelOrientation member.
        /// </summary>
        private LabelOrientation _labelOrientation;
        public LabelOrientation LabelOrientation
        {
            get { return _labelOrientation; }
            set { _labelOrientation = value; }
        }

        /// <summary>
        /// Text sits vertically centred unless changed.
        /// </summary>
        private VerticalAlignment _labelTextVerticalAlignment = VerticalAlignment.Center;
        public VerticalAlignment LabelTextVerticalAlignment
        {
            get { return _labelTextVerticalAlignment; }
            set { _labelTextVerticalAlignment = value; }
        }

        /// <summary>
        /// Not initialised, so it starts at TextAlignment.Left, the enum's zero value.
        /// </summary>
        private TextAlignment _labelTextHorizontalAlignment;
        public TextAlignment LabelTextHorizontalAlignment
        {
            get { return _labelTextHorizontalAlignment; }
            set { _labelTextHorizontalAlignment = value; }
        }

        private TextWrapping _labelTextWrapping = TextWrapping.Wrap;
        public TextWrapping LabelTextWrapping
        {
            get { return _labelTextWrapping; }
            set { _labelTextWrapping = value; }
        }

        private TextTrimming _labelTextTrimming = TextTrimming.WordEllipsis;
        public TextTrimming LabelTextTrimming
        {
            get { return _labelTextTrimming; }
            set { _labelTextTrimming = value; }
        }

        /// <summary>
        /// Starts at 10, and no range is enforced, so zero or negative values are accepted.
        /// </summary>
        private double _labelSizePercent = 10;
        public double LabelSizePercent
        {
            get { return _labelSizePercent; }
            set { _labelSizePercent = value; }
        }

        private double _labelFontSize = 10;
        public double LabelFontSize
        {
            get { return _labelFontSize; }
            set { _labelFontSize = value; }
        }

        /// <summary>
        /// The parameterless FontFamily constructor gives WPF's default font family.
        /// </summary>
        private FontFamily _labelFontFamily = new FontFamily();
        public FontFamily LabelFontFamily
        {
            get { return _labelFontFamily; }
            set { _labelFontFamily = value; }
        }

        /// <summary>
        /// Brushes.WhiteSmoke is a shared frozen brush, so assign a new brush rather than modifying
        /// this one.
        /// </summary>
        private Brush _labelFontColor = Brushes.WhiteSmoke;
        public Brush LabelFontColor
        {
            get { return _labelFontColor; }
            set { _labelFontColor = value; }
        }

	    #endregion
    }
}
