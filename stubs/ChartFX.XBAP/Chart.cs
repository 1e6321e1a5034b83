// Stand-in for the ChartFX for WPF chart control: holds series, axes and annotations and draws plain lines or bars.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ChartFX.WPF.Annotation;

namespace ChartFX.WPF
{
    /// <summary>
    /// Holds series, axes and annotations and draws plain lines or bars itself. In this stub, the
    /// Zoom settings and the Titles collection are stored but never read, so the chart neither
    /// zooms nor shows its titles. The chart control itself does both.
    /// </summary>
    public class Chart : Decorator
    {
        private const double HitTolerance = 6;

        private readonly DockPanel _root = new DockPanel { LastChildFill = true };
        private readonly PlotArea _plotArea;
        private readonly LegendBox _legendBox;
        private IEnumerable _itemsSource;
        private Palette _palette;
        private Gallery _gallery = Gallery.Lines;
        private SeriesPoint _highlighted;

        public Chart()
        {
            Series = new ObservableCollection<SeriesAttributes>();
            Series.CollectionChanged += OnSeriesChanged;
            AllSeries = new AllSeriesAttributes();
            Extensions = new ObservableCollection<object>();
            Extensions.CollectionChanged += OnExtensionsChanged;
            Titles = new ObservableCollection<object>();
            AxisX = new Axis(this, false);
            AxisY = new Axis(this, true);
            Zoom = new ZoomAttributes();

            _legendBox = new LegendBox();
            DockPanel.SetDock(_legendBox, Dock.Top);
            _plotArea = new PlotArea(this);
            _root.Children.Add(_legendBox);
            _root.Children.Add(_plotArea);
            Child = _root;
        }

        public event HighlightingEventHandler Highlighting;

        public ObservableCollection<SeriesAttributes> Series { get; private set; }

        public AllSeriesAttributes AllSeries { get; private set; }

        public ObservableCollection<object> Extensions { get; private set; }

        public ObservableCollection<object> Titles { get; private set; }

        public Axis AxisX { get; private set; }

        public Axis AxisY { get; private set; }

        public UIElement LegendBox
        {
            get { return _legendBox; }
        }

        public ZoomAttributes Zoom { get; private set; }

        public Palette Palette
        {
            get { return _palette; }
            set
            {
                _palette = value;
                for (int i = 0; i < Series.Count; i++)
                    Series[i].Fill = new SolidColorBrush(PaletteColor(i));
            }
        }

        public Gallery Gallery
        {
            get { return _gallery; }
            set { _gallery = value; Refresh(); }
        }

        /// <summary>Items shown by series that have no items source of their own.</summary>
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set { _itemsSource = value; Refresh(); }
        }

        internal Size PlotSize
        {
            get { return new Size(_plotArea.ActualWidth, _plotArea.ActualHeight); }
        }

        /// <summary>Recomputes the axis limits that are not set from the points of all series.</summary>
        public void RecalculateScale()
        {
            double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
            foreach (SeriesAttributes series in Series)
            {
                foreach (Point point in series.GetPoints(_itemsSource))
                {
                    minX = Math.Min(minX, point.X);
                    maxX = Math.Max(maxX, point.X);
                    minY = Math.Min(minY, point.Y);
                    maxY = Math.Max(maxY, point.Y);
                }
            }
            if (_gallery == Gallery.Bar && minX != double.MaxValue)
            {
                // Bars are centred on their positions and grow from zero.
                minX -= 0.5;
                maxX += 0.5;
                minY = Math.Min(minY, 0);
            }
            AxisX.SetDataRange(minX, maxX);
            AxisY.SetDataRange(minY, maxY);
            _plotArea.InvalidateVisual();
        }

        public HitTestResults HitTest(Point position)
        {
            Point plotPosition = TranslatePoint(position, _plotArea);
            var result = new HitTestResults
            {
                PositionRelativeToPlotArea = plotPosition,
                IsInsidePlotArea = plotPosition.X >= 0 && plotPosition.Y >= 0
                    && plotPosition.X <= _plotArea.ActualWidth && plotPosition.Y <= _plotArea.ActualHeight
            };
            SeriesPoint hit = FindPoint(plotPosition);
            if (hit != null)
                result.Series = hit.Series;
            return result;
        }

        internal void Refresh()
        {
            RecalculateScale();
            _legendBox.Update(Series);
        }

        internal Color PaletteColor(int index)
        {
            return _palette != null ? _palette.GetColor(index) : new Palette().GetColor(index);
        }

        /// <summary>The point under a plot-area position: inside a bar, or within a few pixels of a line point.</summary>
        internal SeriesPoint FindPoint(Point plotPosition)
        {
            double barWidth = BarWidth();
            for (int s = 0; s < Series.Count; s++)
            {
                List<Point> points = Series[s].GetPoints(_itemsSource);
                for (int p = 0; p < points.Count; p++)
                {
                    double x = AxisX.ValueToPixel(points[p].X);
                    double y = AxisY.ValueToPixel(points[p].Y);
                    if (_gallery == Gallery.Bar)
                    {
                        Rect bar = BarRect(x, y, s, barWidth);
                        if (bar.Contains(plotPosition))
                            return new SeriesPoint(Series[s], p);
                    }
                    else if (Math.Abs(x - plotPosition.X) <= HitTolerance && Math.Abs(y - plotPosition.Y) <= HitTolerance)
                    {
                        return new SeriesPoint(Series[s], p);
                    }
                }
            }
            return null;
        }

        internal double BarWidth()
        {
            double unit = Math.Abs(AxisX.ValueToPixel(1) - AxisX.ValueToPixel(0));
            return Math.Max(1, unit * 0.8 / Math.Max(1, Series.Count));
        }

        internal Rect BarRect(double x, double y, int seriesIndex, double barWidth)
        {
            double zero = AxisY.ValueToPixel(0);
            double left = x - barWidth * Series.Count / 2 + seriesIndex * barWidth;
            return new Rect(new Point(left, Math.Min(y, zero)), new Size(barWidth, Math.Abs(zero - y)));
        }

        internal void OnPlotMouseMove(Point plotPosition)
        {
            SeriesPoint hit = FindPoint(plotPosition);
            bool same = hit != null && _highlighted != null && hit.Series == _highlighted.Series && hit.Point == _highlighted.Point;
            if (same)
                return;
            if (_highlighted != null)
                RaiseHighlighting(false, _highlighted);
            _highlighted = hit;
            if (hit != null)
                RaiseHighlighting(true, hit);
        }

        private void RaiseHighlighting(bool highlighting, object obj)
        {
            if (Highlighting != null)
                Highlighting(this, new HighlightingEventArgs(highlighting, obj));
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SeriesAttributes series in e.NewItems)
                {
                    series.Owner = this;
                    if (series.Fill == null)
                        series.Fill = new SolidColorBrush(PaletteColor(Series.IndexOf(series)));
                }
            }
            if (e.OldItems != null)
            {
                foreach (SeriesAttributes series in e.OldItems)
                    series.Owner = null;
            }
            Refresh();
        }

        private void OnExtensionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (Annotations annotations in e.NewItems.OfType<Annotations>())
                    _plotArea.Attach(annotations);
            if (e.OldItems != null)
                foreach (Annotations annotations in e.OldItems.OfType<Annotations>())
                    _plotArea.Detach(annotations);
        }
    }

    /// <summary>The series names with their colours, above the plot.</summary>
    internal class LegendBox : WrapPanel
    {
        internal void Update(IList<SeriesAttributes> series)
        {
            Children.Clear();
            foreach (SeriesAttributes item in series)
            {
                var entry = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4, 2, 4, 2) };
                entry.Children.Add(new Border { Width = 10, Height = 10, Background = item.Fill, Margin = new Thickness(0, 0, 4, 0) });
                entry.Children.Add(new TextBlock { Text = item.Content != null ? item.Content.ToString() : string.Empty });
                Children.Add(entry);
            }
        }
    }

    /// <summary>Draws sections, series and axis limits, and hosts the annotation elements.</summary>
    internal class PlotArea : Canvas
    {
        private readonly Chart _chart;
        private readonly List<Annotations> _annotations = new List<Annotations>();

        internal PlotArea(Chart chart)
        {
            _chart = chart;
            Background = Brushes.Transparent;
            ClipToBounds = true;
            Margin = new Thickness(4);
            MouseMove += (s, e) => _chart.OnPlotMouseMove(e.GetPosition(this));
            SizeChanged += (s, e) => InvalidateVisual();
        }

        internal void Attach(Annotations annotations)
        {
            _annotations.Add(annotations);
            foreach (UIElement child in annotations.Children)
                Children.Add(child);
            annotations.Children.CollectionChanged += OnAnnotationChildrenChanged;
        }

        internal void Detach(Annotations annotations)
        {
            _annotations.Remove(annotations);
            annotations.Children.CollectionChanged -= OnAnnotationChildrenChanged;
            foreach (UIElement child in annotations.Children)
                Children.Remove(child);
        }

        private void OnAnnotationChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (UIElement child in e.OldItems)
                    Children.Remove(child);
            if (e.NewItems != null)
                foreach (UIElement child in e.NewItems)
                    Children.Add(child);
        }

        /// <summary>Unbounded, as in a Viewbox, the plot takes a plain default size.</summary>
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            return new Size(double.IsInfinity(constraint.Width) ? 160 : 0, double.IsInfinity(constraint.Height) ? 120 : 0);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (UIElement child in Children)
            {
                double x = _chart.AxisX.ValueToPixel(Annotations.GetAttachX(child));
                double y = _chart.AxisY.ValueToPixel(Annotations.GetAttachY(child));
                child.Arrange(new Rect(new Point(x, y), child.DesiredSize));
            }
            return arrangeSize;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            double width = ActualWidth, height = ActualHeight;
            if (width <= 0 || height <= 0)
                return;

            foreach (AxisSection section in _chart.AxisY.Sections)
            {
                double from = _chart.AxisY.ValueToPixel(Math.Max(section.From, _chart.AxisY.EffectiveMin));
                double to = _chart.AxisY.ValueToPixel(Math.Min(section.To, _chart.AxisY.EffectiveMax));
                dc.DrawRectangle(section.Background, null, new Rect(new Point(0, Math.Min(from, to)), new Size(width, Math.Abs(from - to))));
            }

            var axisPen = new Pen(Brushes.Gray, 1);
            dc.DrawLine(axisPen, new Point(0, height), new Point(width, height));
            dc.DrawLine(axisPen, new Point(0, 0), new Point(0, height));

            double barWidth = _chart.BarWidth();
            for (int s = 0; s < _chart.Series.Count; s++)
            {
                SeriesAttributes series = _chart.Series[s];
                Brush brush = series.Fill ?? Brushes.SteelBlue;
                List<Point> points = series.GetPoints(_chart.ItemsSource)
                    .Select(p => new Point(_chart.AxisX.ValueToPixel(p.X), _chart.AxisY.ValueToPixel(p.Y))).ToList();
                // Every gallery but Bar, Area included, falls through to the line drawing below.
                // The chart control itself draws Area as a filled area under the curve.
                if (_chart.Gallery == Gallery.Bar)
                {
                    foreach (Point point in points)
                        dc.DrawRectangle(brush, null, _chart.BarRect(point.X, point.Y, s, barWidth));
                    continue;
                }
                var pen = new Pen(brush, 1.5);
                for (int i = 1; i < points.Count; i++)
                    dc.DrawLine(pen, points[i - 1], points[i]);
                if (_chart.AllSeries.Marker.Visibility == Visibility.Visible)
                    foreach (Point point in points)
                        dc.DrawEllipse(brush, null, point, 2.5, 2.5);
            }

            DrawText(dc, _chart.AxisY.FormatValue(_chart.AxisY.EffectiveMax), new Point(2, 0));
            DrawText(dc, _chart.AxisY.FormatValue(_chart.AxisY.EffectiveMin), new Point(2, height - 26));
            if (_chart.Gallery == Gallery.Bar && _chart.AxisX.Labels.Format == AxisFormat.Number)
            {
                for (int i = 0; i < _chart.AxisX.Labels.Items.Count; i++)
                    DrawText(dc, _chart.AxisX.Labels.Items[i], new Point(_chart.AxisX.ValueToPixel(i + 1) - 10, height - 12));
            }
            else
            {
                DrawText(dc, _chart.AxisX.FormatValue(_chart.AxisX.EffectiveMin), new Point(2, height - 12));
                DrawText(dc, _chart.AxisX.FormatValue(_chart.AxisX.EffectiveMax), new Point(width - 90, height - 12));
            }
        }

        private void DrawText(DrawingContext dc, string text, Point origin)
        {
            if (string.IsNullOrEmpty(text))
                return;
            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 10, Brushes.Gray);
            dc.DrawText(formatted, origin);
        }
    }
}
