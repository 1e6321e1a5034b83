/*
 * Plain data holder for a named numeric span from Start to End with a brush for drawing it; no
 * ordering between Start and End is enforced.
 */
using System;
using System.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements
{
    public class Range
    {
        private string _name = string.Empty;
        private double _start;
        private double _end;
        /// <summary>
        /// Every Range gets its own brush instance, so changing its Color on one range leaves
        /// others unchanged unless a shared brush is assigned through ColorBrush.
        /// </summary>
        private SolidColorBrush _colorBrush = new SolidColorBrush();


        #region Properties

        public double Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }

        public double End
        {
            get
            {
                return _end;
            }
            set
            {
                _end = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public SolidColorBrush ColorBrush
        {
            get
            {
                return _colorBrush;
            }
            set
            {
                _colorBrush = value;
            }
        }

        #endregion
    }
}
