// Stand-in for the chart control's series: an items source read through binding paths into points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ChartFX.WPF
{
    public class SeriesAttributes
    {
        private object _content;
        private string _bindingPath;
        private string _bindingPathX;
        private IEnumerable _itemsSource;
        private Brush _fill;

        internal Chart Owner { get; set; }

        /// <summary>The legend text.</summary>
        public object Content
        {
            get { return _content; }
            set { _content = value; Changed(); }
        }

        public object Tag { get; set; }

        /// <summary>Property of each item that gives the Y value.</summary>
        public string BindingPath
        {
            get { return _bindingPath; }
            set { _bindingPath = value; Changed(); }
        }

        /// <summary>Property of each item that gives the X value; without it the items sit at 1, 2, 3...</summary>
        public string BindingPathX
        {
            get { return _bindingPathX; }
            set { _bindingPathX = value; Changed(); }
        }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set { _itemsSource = value; Changed(); }
        }

        public Brush Fill
        {
            get { return _fill; }
            set { _fill = value; Changed(); }
        }

        private void Changed()
        {
            if (Owner != null)
                Owner.Refresh();
        }

        /// <summary>The points of the series, in item order; items without a usable value are left out.</summary>
        internal List<Point> GetPoints(IEnumerable chartItems)
        {
            var points = new List<Point>();
            IEnumerable items = _itemsSource ?? chartItems;
            if (items == null)
                return points;
            int position = 0;
            foreach (object item in items)
            {
                position++;
                double? y = ReadNumber(item, _bindingPath);
                if (y == null)
                    continue;
                double? x = string.IsNullOrEmpty(_bindingPathX) ? position : ReadNumber(item, _bindingPathX);
                if (x == null)
                    continue;
                points.Add(new Point(x.Value, y.Value));
            }
            return points;
        }

        private static double? ReadNumber(object item, string path)
        {
            object value = item;
            if (!string.IsNullOrEmpty(path))
            {
                foreach (string name in path.Split('.'))
                {
                    if (value == null)
                        return null;
                    var property = value.GetType().GetProperty(name);
                    if (property == null)
                        return null;
                    value = property.GetValue(value, null);
                }
            }
            if (value == null)
                return null;
            if (value is DateTime)
                return DataUnit.DateToDouble((DateTime)value);
            try
            {
                double number = Convert.ToDouble(value);
                return double.IsNaN(number) ? (double?)null : number;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class AllSeriesAttributes
    {
        public AllSeriesAttributes()
        {
            Marker = new MarkerAttributes();
        }

        public MarkerAttributes Marker { get; private set; }
    }

    public class MarkerAttributes
    {
        public MarkerAttributes()
        {
            Visibility = Visibility.Visible;
        }

        public Visibility Visibility { get; set; }
    }

    /// <summary>One point of a series, as handed out by hit tests and highlighting.</summary>
    public class SeriesPoint
    {
        public SeriesPoint(SeriesAttributes series, int point)
        {
            Series = series;
            Point = point;
        }

        public SeriesAttributes Series { get; private set; }

        public int Point { get; private set; }
    }

    public class HitTestResults
    {
        public Point PositionRelativeToPlotArea { get; internal set; }

        public bool IsInsidePlotArea { get; internal set; }

        public SeriesAttributes Series { get; internal set; }
    }

    public class HighlightingEventArgs : EventArgs
    {
        public HighlightingEventArgs(bool highlighting, object obj)
        {
            Highlighting = highlighting;
            Object = obj;
        }

        public bool Highlighting { get; private set; }

        public object Object { get; private set; }
    }

    public delegate void HighlightingEventHandler(object sender, HighlightingEventArgs args);

    public class ZoomAttributes
    {
        public ZoomStyle Style { get; set; }

        public ZoomMode Mode { get; set; }

        public ZoomViewStyle ViewStyle { get; set; }
    }
}
