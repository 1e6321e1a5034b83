// Stand-in for the chart control's axis: limits, labels, sections and the mapping between values and plot pixels.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace ChartFX.WPF
{
    /// <summary>
    /// Keeps limits, labels and sections and maps values to plot pixels in a straight line. In this
    /// stub, AxisStyle, Title and ScrollBar are only stored and nothing draws them. The chart
    /// control itself shows the axis title and draws the axis by its style.
    /// </summary>
    public class Axis
    {
        private readonly Chart _chart;
        private readonly bool _vertical;
        // Limits the caller set; double.MaxValue / double.MinValue while unset.
        private double _min = double.MaxValue;
        private double _max = double.MinValue;
        // Limits of the data, from the last RecalculateScale.
        private double _dataMin = double.MaxValue;
        private double _dataMax = double.MinValue;

        internal Axis(Chart chart, bool vertical)
        {
            _chart = chart;
            _vertical = vertical;
            AutoScale = true;
            AxisStyle = AxisStyles.Outline | AxisStyles.Ticks | AxisStyles.Labels;
            Title = new Title();
            Labels = new AxisLabels(chart);
            ScrollBar = new AxisScrollBar();
            Sections = new ObservableCollection<AxisSection>();
            Sections.CollectionChanged += (s, e) => _chart.Refresh();
        }

        /// <summary>Lower limit: the one set, else with AutoScale the data's; double.MaxValue while neither is known.</summary>
        public AxisValue Min
        {
            get { return _min != double.MaxValue || !AutoScale ? _min : _dataMin; }
            set { _min = value; _chart.Refresh(); }
        }

        /// <summary>Upper limit: the one set, else with AutoScale the data's; double.MinValue while neither is known.</summary>
        public AxisValue Max
        {
            get { return _max != double.MinValue || !AutoScale ? _max : _dataMax; }
            set { _max = value; _chart.Refresh(); }
        }

        public bool AutoScale { get; set; }

        public AxisStyles AxisStyle { get; set; }

        public Title Title { get; private set; }

        public AxisLabels Labels { get; private set; }

        public AxisScrollBar ScrollBar { get; private set; }

        public ObservableCollection<AxisSection> Sections { get; private set; }

        /// <summary>Drops the limits that were set, so that the axis follows the data again.</summary>
        public void ResetScale()
        {
            _min = double.MaxValue;
            _max = double.MinValue;
            _chart.Refresh();
        }

        internal void SetDataRange(double dataMin, double dataMax)
        {
            _dataMin = dataMin;
            _dataMax = dataMax;
        }

        internal double EffectiveMin
        {
            get
            {
                double min = Min;
                return min != double.MaxValue ? min : 0;
            }
        }

        internal double EffectiveMax
        {
            get
            {
                double max = Max;
                return max != double.MinValue && max > EffectiveMin ? max : EffectiveMin + 1;
            }
        }

        private double Length
        {
            get { return _vertical ? _chart.PlotSize.Height : _chart.PlotSize.Width; }
        }

        public double PixelToValue(double pixel)
        {
            double length = Length;
            if (length <= 0)
                return EffectiveMin;
            double fraction = _vertical ? (length - pixel) / length : pixel / length;
            return EffectiveMin + fraction * (EffectiveMax - EffectiveMin);
        }

        public double ValueToPixel(double value)
        {
            double length = Length;
            double fraction = (value - EffectiveMin) / (EffectiveMax - EffectiveMin);
            return _vertical ? length - fraction * length : fraction * length;
        }

        /// <summary>The visible part of the axis; the whole axis, since the stand-in does not scroll.</summary>
        public void GetScrollView(out double start, out double end)
        {
            start = Min;
            end = Max;
        }

        internal string FormatValue(double value)
        {
            if (Labels.Format == AxisFormat.DateTime && value >= -657435 && value <= 2958465)
                return DataUnit.DoubleToDate(value).ToString("g");
            return value.ToString("G4");
        }
    }

    public class Title
    {
        public object Content { get; set; }
    }

    public class AxisLabels
    {
        private readonly Chart _chart;
        private AxisFormat _format;

        internal AxisLabels(Chart chart)
        {
            _chart = chart;
            Items = new AxisLabelItems(chart);
        }

        public AxisFormat Format
        {
            get { return _format; }
            set { _format = value; _chart.Refresh(); }
        }

        public AxisLabelItems Items { get; private set; }
    }

    /// <summary>Texts shown at the positions 1, 2, 3... of a numeric axis, indexed from 0.</summary>
    public class AxisLabelItems
    {
        private readonly Chart _chart;
        private readonly List<string> _items = new List<string>();

        internal AxisLabelItems(Chart chart)
        {
            _chart = chart;
        }

        public string this[int index]
        {
            get { return index < _items.Count ? _items[index] : null; }
            set
            {
                while (_items.Count <= index)
                    _items.Add(null);
                _items[index] = value;
                _chart.Refresh();
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }
    }

    public class AxisScrollBar
    {
        public AxisScrollBar()
        {
            Visibility = Visibility.Visible;
        }

        public Visibility Visibility { get; set; }
    }

    public class AxisSection
    {
        public double From { get; set; }

        public double To { get; set; }

        public Brush Background { get; set; }
    }
}
