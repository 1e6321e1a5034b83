/*
 * Hosts a ChartFX chart inside a grid supplied by a subclass, keeps one chart series per element,
 * and lets the user drag a rectangle over the plot to pick a time range. Subclasses set _baseChart
 * and _baseGrid in AssignChartBase and AssignGridBase; these run in the Initialized handler before
 * InitializeChart styles the chart and wires the mouse handlers. In show mode with view
 * interaction, mouse down, move and up keep the rectangle annotation in step with the drag, and
 * release passes a UTC range to WidgetManager.NotifyZoomChanged. AddElement and RemoveElement keep
 * _elementDict, _elementSeriesDict and the chart's series in step, all keyed by the element's
 * basics key. Hovering a series, or having exactly one element, shows scaled ranges as Y-axis
 * sections, and a grid smaller than 200 in either dimension moves the chart into a uniform
 * Viewbox.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Model;
using ChartFX.WPF;
using ChartFX.WPF.Annotation;
using Zalvarex.ControlCenter.Services.Logger;
using InteractionMode = Zalvarex.ControlCenter.Client.Components.IF.InteractionMode;
using AxisSection = ChartFX.WPF.AxisSection;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy
{
	/// <summary>
	/// Subclasses must override AssignChartBase and AssignGridBase to set _baseChart and _baseGrid,
	/// otherwise the Initialized handler throws.
	/// </summary>
	public class AnalyseControlChartBase : AnalyseControlBase
	{
		#region #constants
		/// <summary>
		/// Size limit in device-independent units; if the grid's height or width falls below it,
		/// OnGridSizeChanged moves the chart into the Viewbox.
		/// </summary>
		protected const double MIN_HEIGTH = 200;
		protected const double MIN_WIDTH = 200;
		#endregion

		#region #fields

		/// <summary>
		/// Created in the Initialized handler with uniform stretch; holds the chart only while the
		/// grid is below the minimum size.
		/// </summary>
		private Viewbox _viewbox;

		protected Chart _baseChart;

		protected Grid _baseGrid;

		/// <summary>
		/// Left bound of the dragged range in X-axis value units, set on mouse down and updated
		/// during move and release.
		/// </summary>
		private double _minX;

		/// <summary>
		/// Right bound of the dragged range in X-axis value units, set only on mouse up.
		/// </summary>
		private double _maxX;

		/// <summary>
		/// Pixel X relative to the plot area where the drag began; it stays the anchor for the
		/// whole drag, and the pointer may move to either side of it.
		/// </summary>
		private double _minXpixel;

		/// <summary>
		/// Rectangle annotation drawn during the drag; its width and height are zero whenever no
		/// drag is in progress.
		/// </summary>
		private Rectangle _rectangle;

		private Annotations _annots;

		/// <summary>
		/// Set only by an accepted mouse down and cleared on mouse up, so move and release ignore
		/// drags that SimulateZoomAllowed rejected.
		/// </summary>
		private bool _zoomSimulationActive;

		/// <summary>
		/// Maps the basics key to its element; the same key is stored as the series Tag, which lets
		/// GetElement find the element behind a hit series.
		/// </summary>
		protected Dictionary<string, IElement> _elementDict = new Dictionary<string, IElement>();

		/// <summary>
		/// Series per basics key; AddElement stores a one-entry list, and removal, renaming and
		/// colour lookup go through this map.
		/// </summary>
		protected Dictionary<string, List<SeriesAttributes>> _elementSeriesDict = new Dictionary<string, List<SeriesAttributes>>();

		private List<string> _counterOrder = new List<string>();

		#endregion

		#region #ctor

		public AnalyseControlChartBase()
			: base()
		{
		}

		/// <summary>
		/// The design-mode check reads the default of the IsInDesignMode metadata; in the designer
		/// no handlers are attached.
		/// </summary>
		public AnalyseControlChartBase(AnalyseMode analyseMode, WidgetManager widgetManager, AnalyseControlType analyseControlType)
			: base(analyseMode, widgetManager, analyseControlType)
		{
			if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
				return;

			_needFullResult = true;

			Initialized += AnalyseControlChartBase_Initialized;
			Loaded += AnalyseControlChartBase_Loaded;
		}

		#endregion

		#region #events

		private void AnalyseControlChartBase_Loaded(object sender, RoutedEventArgs e)
		{
			var interactionMode = WidgetManager.InteractionMode;
		}

		private void AnalyseControlChartBase_Initialized(object sender, EventArgs e)
		{
			if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
				return;

			// The Viewbox must exist before the grid can resize, because OnGridSizeChanged moves
			// the chart into it.
			_viewbox = new Viewbox();
			_viewbox.SetValue(Viewbox.StretchProperty, Stretch.Uniform);

			// must assign extended controls
			AssignChartBase();
			AssignGridBase();

			if (_baseChart == null)
				throw new Exception("_baseChart not yet initialized.");
			if (_baseGrid == null)
				throw new Exception("_baseGrid not yet initialized.");

			// Re-adds the zoom rectangle after each layout pass, pairing with the removal done in
			// OnGridSizeChanged.
			_baseGrid.LayoutUpdated += _baseGrid_LayoutUpdated;

			InitializeChart();
		}

		/// <summary>
		/// Zoom handlers and the rectangle are set up only if zooming applies at this moment; a
		/// later change of interaction mode does not attach them.
		/// </summary>
		protected virtual void InitializeChart()
		{
			#region #Designer handling
			if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
				return;
			#endregion

			if (_baseChart == null)
			{
				string message = "Base chart must be already set!";
				Logger.Instance.Error(message);
				MessageBox.Show(message, "Chart Widget", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			#region #in show mode, clear source firstly
			if (_analyseMode == AnalyseMode.Show)
			{
				_baseChart.ItemsSource = null;
			}
			#endregion

			#region #designate mouse down event for zooming
			if (IsChartDesignatedForZoom())
			{
				_baseChart.MouseDown += new MouseButtonEventHandler(_baseChart_MouseDown);
				_baseChart.MouseUp += new MouseButtonEventHandler(_baseChart_MouseUp);
				_baseChart.MouseMove += new MouseEventHandler(_baseChart_MouseMove);
				_annots = new Annotations();
				_baseChart.Extensions.Add(_annots);
				_rectangle = new Rectangle();
				_rectangle.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A512B3D6"));
				_rectangle.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A50B758C"));
				// The rectangle starts attached at 0,0 with zero size, so it stays invisible until
				// a drag gives it a position and size.
				Annotations.SetAttachX(_rectangle, 0);
				Annotations.SetAttachY(_rectangle, 0);
				_rectangle.Width = 0;
				_rectangle.Height = 0;
				_annots.Children.Add(_rectangle);
			}
			#endregion

			// set look and feel 
			_baseChart.Palette = (Palette)FindResource("PaletteExpressionDark");
			_baseChart.Titles.Clear();
			_baseChart.AxisX.Title.Content = "Time";
			DockPanel.SetDock(_baseChart.LegendBox, Dock.Top);
			// Only Bar uses numeric X labels; every other gallery uses DateTime, and
			// ApplyMinMaxOnXAxis pins the X range only for DateTime labels.
			switch (_baseChart.Gallery)
			{
				case Gallery.Lines:
					_baseChart.AxisX.Labels.Format = AxisFormat.DateTime;
					break;
				case Gallery.Bar:
					_baseChart.AxisX.Labels.Format = AxisFormat.Number;
					break;
				case Gallery.Area:
				default:
					_baseChart.AxisX.Labels.Format = AxisFormat.DateTime;
					break;
			}
			_baseChart.AllSeries.Marker.Visibility = System.Windows.Visibility.Hidden;

			// for right click event, no matter it's used for selection or delete 
			_baseChart.Highlighting += _baseChart_Highlighting;
			_baseChart.MouseRightButtonDown += _baseChart_MouseRightButtonDown;

			// remove lines in X axis
			_baseChart.AxisX.AxisStyle = AxisStyles.Outline | AxisStyles.Ticks | AxisStyles.Labels | AxisStyles.Area;

			// With the scrollbar collapsed, the visible X range comes from scaling and
			// ApplyMinMaxOnXAxis rather than from user scrolling.
			_baseChart.AxisX.ScrollBar.Visibility = Visibility.Collapsed;

			// requirement: static scale
			RescaleSeries();
		}

		/// <summary>
		/// The caller ignores the return value; what matters is that an override assigns
		/// _baseChart.
		/// </summary>
		protected virtual bool AssignChartBase()
		{
			return true;
		}

		protected virtual bool AssignGridBase()
		{
			return true;
		}

		/// <summary>
		/// Zooming applies only in Show mode with View interaction; this is checked once at
		/// initialization and again on every mouse down.
		/// </summary>
		private bool IsChartDesignatedForZoom()
		{
			if (_analyseMode != AnalyseMode.Show)
			{
				return false;
			}

			if (_widgetManager.InteractionMode != InteractionMode.View)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No action out of view mode");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Accepts a drag only with the left button held and a finite Y axis with distinct bounds.
		/// It rejects the double extremes and the specific -0.01 to 0 range, since the rectangle is
		/// anchored at AxisY.Max and sized from it.
		/// </summary>
		protected virtual bool SimulateZoomAllowed(MouseButtonEventArgs e)
		{
			if (!IsChartDesignatedForZoom())
			{
				return false;
			}

			if (e.LeftButton != MouseButtonState.Pressed)
			{
				return false;
			}

			Logger.Instance.Information(Priority.Low, "DEBUG Left mouse button pressed...");

			if (Double.IsInfinity(_baseChart.AxisY.Max) || Double.IsInfinity(_baseChart.AxisY.Min))
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No action when AxisY Min or Max is infinity");
				return false;
			}

			if (_baseChart.AxisY.Max == double.MinValue
				|| _baseChart.AxisY.Min == double.MaxValue)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No action when AxisY Min or Max is double.MinValue/double.MaxValue");
				return false;
			}

			if (_baseChart.AxisY.Min == _baseChart.AxisY.Max)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No action when AxisY Min == Max");
				return false;
			}

			if (_baseChart.AxisY.Min == -0.01 && _baseChart.AxisY.Max == 0)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No action when AxisY Min == 0.01 and Max == 0");
				return false;
			}

			Logger.Instance.Information(Priority.Low, "DEBUG Simulate zoom is allowed!");
			return true;
		}

		/// <summary>
		/// Anchors the rectangle's top at AxisY.Max and its left edge at the X value under the
		/// pointer, and remembers that pixel as the drag anchor.
		/// </summary>
		private void _baseChart_MouseDown(object sender, MouseButtonEventArgs e)
		{
			#region #designate mouse down event for zooming
			Logger.Instance.Information(Priority.Low, "DEBUG");
			if (!SimulateZoomAllowed(e))
			{
				return;
			}

			_zoomSimulationActive = true;
			Logger.Instance.Information(Priority.Low, "DEBUG Adjust the Y-value of the rectangle to AxisY.Max=" + _baseChart.AxisY.Max);
			Annotations.SetAttachY(_rectangle, _baseChart.AxisY.Max);

			Point position = e.GetPosition(_baseChart);
			Logger.Instance.Information(Priority.Low, "DEBUG Mouse position is " + position);
			HitTestResults hr = _baseChart.HitTest(position);
			Point ptPixel = hr.PositionRelativeToPlotArea;
			Logger.Instance.Information(Priority.Low, "DEBUG Position relative to plot area (in pixel) is " + ptPixel + ", IsInsidePlotArea=" + hr.IsInsidePlotArea);
			_minXpixel = ptPixel.X;
			Logger.Instance.Information(Priority.Low, "DEBUG Remember _minXPixel=" + _minXpixel);

			_minX = _baseChart.AxisX.PixelToValue(ptPixel.X);
			Logger.Instance.Information(Priority.Low, "DEBUG _minX (in value) = _baseChart.AxisX.PixelToValue(pt.X)=" + _minX);

			Logger.Instance.Information(Priority.Low, "DEBUG Adjust the X-value of the rectangle to _minX=" + _minX);
			Annotations.SetAttachX(_rectangle, _minX);
			#endregion
		}

		/// <summary>
		/// Height is the pixel distance from value 0 up to AxisY.Max; for example, 0 at pixel 300
		/// and Max at pixel 20 give height 280. Right of the anchor, the left edge stays at the
		/// anchor and the width grows. Left of it, the left edge follows the pointer; with anchor
		/// 100 and pointer 60, the edge sits at the value of pixel 60 and the width is 40.
		/// </summary>
		private void _baseChart_MouseMove(object sender, MouseEventArgs e)
		{
			#region #designate mouse move event for zooming
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				if (!_zoomSimulationActive)
				{
					return;
				}

				double pixelYOfMax = _baseChart.AxisY.ValueToPixel(0) - _baseChart.AxisY.ValueToPixel(_baseChart.AxisY.Max);
				_rectangle.Height = pixelYOfMax;

				Point position = e.GetPosition(_baseChart);
				HitTestResults hr = _baseChart.HitTest(position);
				Point ptPixel = hr.PositionRelativeToPlotArea;
				if (ptPixel.X > _minXpixel)
				{
					// move to right
					_minX = _baseChart.AxisX.PixelToValue(_minXpixel);
					Annotations.SetAttachX(_rectangle, _minX);

					_rectangle.Width = Math.Abs(ptPixel.X - _minXpixel);
				}
				else
				{
					// move to left
					_minX = _baseChart.AxisX.PixelToValue(ptPixel.X);
					Annotations.SetAttachX(_rectangle, _minX);

					_rectangle.Width = Math.Abs(_minXpixel - ptPixel.X);
				}
			}
			#endregion
		}

		/// <summary>
		/// Orders the bounds so _minX is never right of _maxX. Released right of the anchor, _maxX
		/// is the release value and _minX keeps its mouse-down value; released left, as with anchor
		/// 100 and release 60, min is the value at pixel 60 and max the value at pixel 100.
		/// </summary>
		private void _baseChart_MouseUp(object sender, MouseButtonEventArgs e)
		{
			#region #designate mouse down event for zooming
			if (!_zoomSimulationActive)
			{
				return;
			}

			Logger.Instance.Information(Priority.Low, "DEBUG Zoom simulation is active...");
			_zoomSimulationActive = false;

			Point position = e.GetPosition(_baseChart);
			Logger.Instance.Information(Priority.Low, "DEBUG Mouse position is " + position);
			HitTestResults hr = _baseChart.HitTest(position);
			Point ptPixel = hr.PositionRelativeToPlotArea;
			Logger.Instance.Information(Priority.Low, "DEBUG Position relative to plot area (in pixel) is " + ptPixel + ", IsInsidePlotArea=" + hr.IsInsidePlotArea);

			if (ptPixel.X > _minXpixel)
			{
				_maxX = _baseChart.AxisX.PixelToValue(ptPixel.X);
				Logger.Instance.Information(Priority.Low, "DEBUG X-value of the last point _maxX=" + _maxX);
			}
			else
			{
				_minX = _baseChart.AxisX.PixelToValue(ptPixel.X);
				_maxX = _baseChart.AxisX.PixelToValue(_minXpixel);
			}

			DateTime zoomedMinDate;
			DateTime zoomedMaxDate;
			if (ShouldNotifyZoomChanged(_minX, _maxX, out zoomedMinDate, out zoomedMaxDate))
			{
				Logger.Instance.Information(Priority.Low, "Trigger the zoom change to the timerange");

				// The dates come back in local time and are converted to UTC with the current
				// timezone before the widget manager is notified.
				var minUTC = TimeZoneInfo.ConvertTimeToUtc(zoomedMinDate, CurrentTimezone.Instance.TimeZoneInfo);
				var maxUTC = TimeZoneInfo.ConvertTimeToUtc(zoomedMaxDate, CurrentTimezone.Instance.TimeZoneInfo);

				WidgetManager.NotifyZoomChanged(minUTC, maxUTC);
			}

			// hide the rectangle anyway
			_rectangle.Width = 0;
			_rectangle.Height = 0;
			#endregion
		}

		/// <summary>
		/// The base version fills the out dates with the current timerange, converted from UTC into
		/// that range's own timezone, and does not derive them from zoomedMin or zoomedMax. An
		/// override can map them to dates. It returns false for an empty drag or when no element
		/// has been added.
		/// </summary>
		protected virtual bool ShouldNotifyZoomChanged(double zoomedMin, double zoomedMax, out DateTime zoomedMinDate, out DateTime zoomedMaxDate)
		{
			zoomedMinDate = TimeZoneInfo.ConvertTimeFromUtc(WidgetManager.Timerange.StartTime, WidgetManager.Timerange.TimeZone);
			zoomedMaxDate = TimeZoneInfo.ConvertTimeFromUtc(WidgetManager.Timerange.EndTime, WidgetManager.Timerange.TimeZone);

			if (zoomedMin == zoomedMax)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMin == zoomedMax==" + zoomedMin);
				return false;
			}

			if (_elementDict.Count == 0)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No zooming since no element is added");
				return false;
			}

			Logger.Instance.Information(Priority.Low, "DEBUG minX=" + zoomedMin + ", maxX=" + zoomedMax);

			return true;
		}

		/// <summary>
		/// Sets _currentElement to the element whose series is under the pointer, or to null when
		/// no series is hit.
		/// </summary>
		private void _baseChart_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			Point position = e.GetPosition(_baseChart);
			HitTestResults hr = _baseChart.HitTest(position);

			SeriesAttributes lsa = hr.Series;

			if (lsa == null)
			{
				_currentElement = null;
				return;
			}

			_currentElement = GetElement(lsa);
		}

		/// <summary>
		/// On un-highlight, or when the hovered object is not a series point, sections are cleared
		/// unless exactly one element exists; that lone element keeps the ranges that HandleRanges
		/// showed. Highlighting a point shows its element's ranges.
		/// </summary>
		private void _baseChart_Highlighting(object sender, HighlightingEventArgs args)
		{
			bool isHighlighting = args.Highlighting;

			SeriesPoint sp = args.Object as SeriesPoint;
			if (sp == null
				|| sp.Series == null
				|| !isHighlighting)
			{
				if (_elementDict.Count != 1)
				{
					ClearRanges();
				}
				return;
			}

			SeriesAttributes sa = sp.Series;
			IElement element = GetElement(sa);
			if (element != null)
			{
				ShowRanges(element);
			}
		}

		/// <summary>
		/// LayoutUpdated fires often, so the Contains check keeps at most one copy of the
		/// rectangle; nothing is added unless zooming currently applies.
		/// </summary>
		private void WorkaroundAnnotationExceptionAddChildren()
		{
			if (_annots == null)
			{
				return;
			}

			if (_rectangle == null)
			{
				return;
			}

			if (!IsChartDesignatedForZoom())
			{
				return;
			}

			if (!_annots.Children.Contains(_rectangle))
			{
				_annots.Children.Add(_rectangle);
			}
		}

		/// <summary>
		/// Called before the chart changes container in OnGridSizeChanged; the next LayoutUpdated
		/// adds the rectangle back.
		/// </summary>
		private void WorkaroundAnnotationExceptionRemoveChildren()
		{
			if (_annots == null)
			{
				return;
			}

			if (_rectangle == null)
			{
				return;
			}

			if (_annots.Children.Contains(_rectangle))
			{
				_annots.Children.Remove(_rectangle);
			}
		}

		#endregion

		#region #protected functions

		/// <summary>
		/// Either dimension below its limit selects the Viewbox; a 300 by 150 grid uses it, and 300
		/// by 250 does not. The chart moves only when it sits in the other container, so repeated
		/// size events do nothing.
		/// </summary>
		protected void OnGridSizeChanged(object sender, SizeChangedEventArgs e)
		{
			Size newSize = e.NewSize;
			if (newSize.Height < MIN_HEIGTH
				|| e.NewSize.Width < MIN_WIDTH)
			{
				if (_baseGrid.Children.Contains(_baseChart))
				{
					WorkaroundAnnotationExceptionRemoveChildren();

					_baseGrid.Children.Remove(_baseChart);
					if (!_baseGrid.Children.Contains(_viewbox))
					{
						_baseGrid.Children.Add(_viewbox);
					}
					_viewbox.Child = _baseChart;
				}
			}
			else
			{
				if (_baseGrid.Children.Contains(_viewbox))
				{
					WorkaroundAnnotationExceptionRemoveChildren();

					// The Viewbox gives up the chart before the grid takes it, because a WPF
					// element can have only one parent.
					_viewbox.Child = null;
					_baseGrid.Children.Remove(_viewbox);
					if (!_baseGrid.Children.Contains(_baseChart))
					{
						_baseGrid.Children.Add(_baseChart);
					}
				}
			}

		}

		void _baseGrid_LayoutUpdated(object sender, EventArgs e)
		{
			WorkaroundAnnotationExceptionAddChildren();
		}

		/// <summary>
		/// Adds one series named by the widget's name pattern and tags it with the basics key. A
		/// second add with the same key replaces both map entries, then the element is handed to
		/// UpdateData.
		/// </summary>
		public override bool AddElement(IElement element)
		{
			#region #validation
			if (!base.AddElement(element))
			{
				return false;
			}
			#endregion

			#region #all in
			SeriesAttributes sa = new SeriesAttributes();
			sa.Content = element.ElementInfo.Basics.BuildElementName(WidgetManager.ElementNamePattern);

			_baseChart.Series.Add(sa);

			string basicsKey = element.ElementInfo.Basics.BuildBasicsKey();
			sa.Tag = basicsKey;

			_elementSeriesDict[basicsKey] = new List<SeriesAttributes>() { sa };

			_elementDict[basicsKey] = element;

			#endregion

			UpdateData(element);

			return true;
		}

		/// <summary>
		/// Renames every series of the element; an unknown key is ignored.
		/// </summary>
		public override void UpdateElementName(IElement element)
		{
			string basicsKey = element.ElementInfo.Basics.BuildBasicsKey();
			if (_elementSeriesDict.ContainsKey(basicsKey))
			{
				foreach (SeriesAttributes series in _elementSeriesDict[basicsKey])
				{
					series.Content = element.ElementInfo.Basics.BuildElementName(WidgetManager.ElementNamePattern);
				}
			}
		}

		/// <summary>
		/// Removes the element's series from the chart before dropping its map entries; the element
		/// map entry is removed even if no series was recorded.
		/// </summary>
		public override bool RemoveElement(IElementBasics elementBasics)
		{
			#region #validation
			if (!base.RemoveElement(elementBasics))
			{
				return false;
			}
			#endregion

			string basicsKey = elementBasics.BuildBasicsKey();

			if (_elementSeriesDict.ContainsKey(basicsKey))
			{
				List<SeriesAttributes> removedSeriesList = _elementSeriesDict[basicsKey];

				foreach (SeriesAttributes sa in removedSeriesList)
				{
					_baseChart.Series.Remove(sa);
				}

				_elementSeriesDict.Remove(basicsKey);
			}

			_elementDict.Remove(basicsKey);

			return true;
		}

		/// <summary>
		/// Clears chart series and both maps without calling the base implementation.
		/// </summary>
		public override bool RemoveAllElements()
		{
			_baseChart.Series.Clear();
			_elementSeriesDict.Clear();
			_elementDict.Clear();

			return true;
		}

		/// <summary>
		/// Ranges are shown only when exactly one element has series; with zero or several, the
		/// sections are cleared.
		/// </summary>
		protected override bool HandleRanges(IElement element)
		{
			if (!base.HandleRanges(element))
			{
				return false;
			}

			if (_elementSeriesDict.Count != 1)
			{
				ClearRanges();
			}
			else
			{
				ShowRanges(element);
			}

			return true;
		}

		/// <summary>
		/// Returns the first series' fill when its Tag matches the key; a missing key, empty list,
		/// untagged series or mismatched tag falls back to the base colour.
		/// </summary>
		public override SolidColorBrush GetElementColor(String elementBasicsKey)
		{
			if (!_elementSeriesDict.ContainsKey(elementBasicsKey))
			{
				return base.GetElementColor(elementBasicsKey);
			}

			var seriesList = _elementSeriesDict[elementBasicsKey];
			if (seriesList.Count <= 0)
			{
				return base.GetElementColor(elementBasicsKey);
			}

			SeriesAttributes series = seriesList[0];
			if (series == null
				|| series.Tag == null)
			{
				return base.GetElementColor(elementBasicsKey);
			}

			String tag = series.Tag as string;
			if (tag == elementBasicsKey)
			{
				return (SolidColorBrush)series.Fill;
			}

			return base.GetElementColor(elementBasicsKey);
		}

		/// <summary>
		/// Base cleanup runs first, then the Loaded, Highlighting and right-click handlers are
		/// detached.
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
			RemoveEventHandler();
		}

		/// <summary>
		/// Converts the scroll view to dates only if both bounds are non-negative and neither is a
		/// double extreme; otherwise it logs the first offending bound and returns.
		/// </summary>
		internal void LogXAxisScrollRange(string action)
		{
			double scrollViewStart;
			double scrollViewEnd;
			_baseChart.AxisX.GetScrollView(out scrollViewStart, out scrollViewEnd);
			if (scrollViewEnd == double.MinValue)
			{
				Logger.Instance.Information(Priority.Low, action + " scrollViewEnd == double.MinValue==" + double.MinValue);
				return;
			}
			if (scrollViewEnd == double.MaxValue)
			{
				Logger.Instance.Information(Priority.Low, action + " scrollViewEnd == double.MaxValue==" + double.MaxValue);
				return;
			}
			if (scrollViewStart == double.MinValue)
			{
				Logger.Instance.Information(Priority.Low, action + " scrollViewStart == double.MinValue==" + double.MinValue);
				return;
			}
			if (scrollViewStart == double.MaxValue)
			{
				Logger.Instance.Information(Priority.Low, action + " scrollViewStart == double.MaxValue==" + double.MaxValue);
				return;
			}
			if (scrollViewStart < 0)
			{
				Logger.Instance.Information(Priority.Low, action + " scrollViewStart < 0:" + scrollViewStart);
				return;
			}
			if (scrollViewEnd < 0)
			{
				Logger.Instance.Information(Priority.Low, action + " scrollViewEnd < 0:" + scrollViewEnd);
				return;
			}

			DateTime scrollViewStartDate = DataUnit.DoubleToDate(scrollViewStart);
			DateTime scrollViewEndDate = DataUnit.DoubleToDate(scrollViewEnd);
			Logger.Instance.Information(Priority.Low, action + " ScrollView Start: " + scrollViewStartDate + " (" + scrollViewStart + "), End: " + scrollViewEndDate + " (" + scrollViewEnd + ")");
		}

		#endregion

		#region #private functions

		/// <summary>
		/// Looks the element up by the series Tag; an untagged series or an unknown key gives null.
		/// </summary>
		private IElement GetElement(SeriesAttributes series)
		{
			if (series == null
				|| series.Tag == null)
			{
				return null;
			}

			String basicsKey = series.Tag as string;
			if (_elementDict.ContainsKey(basicsKey))
			{
				return _elementDict[basicsKey];
			}

			return null;
		}

		/// <summary>
		/// Sections are cleared first, so each call replaces the previous ranges, even when the
		/// element has none. An open start becomes long.MinValue and an open end the current
		/// AxisY.Max, and each section gets its own brush at 25% opacity.
		/// </summary>
		private void ShowRanges(IElement element)
		{
			_baseChart.AxisY.Sections.Clear();

			if (element == null
				|| element.ElementInfo == null
				|| element.ElementInfo.ScaledRanges == null)
			{
				return;
			}

			AxisSection sec;
			foreach (Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements.Range range in element.ElementInfo.ScaledRanges)
			{
				sec = new AxisSection();
				if (range.Start == double.MinValue)
				{
					sec.From = (double)long.MinValue;
				}
				else
				{
					sec.From = range.Start;
				}

				if (range.End == double.MaxValue)
				{
					sec.To = _baseChart.AxisY.Max;
				}
				else
				{
					sec.To = range.End;
				}

				sec.Background = new SolidColorBrush(range.ColorBrush.Color);
				sec.Background.Opacity = 0.25;
				_baseChart.AxisY.Sections.Add(sec);
			}
		}

		private void ClearRanges()
		{
			_baseChart.AxisY.Sections.Clear();
		}

		private void EnableZooming()
		{
			_baseChart.Zoom.Style = ZoomStyle.CurveFitting | ZoomStyle.Smart;
			_baseChart.Zoom.Mode = ZoomMode.Box | ZoomMode.XAxis | ZoomMode.YAxis;
			_baseChart.Zoom.ViewStyle = ZoomViewStyle.Animation;
		}

		private void RemoveEventHandler()
		{
			Loaded -= AnalyseControlChartBase_Loaded;

			if (_baseChart != null)
			{
				_baseChart.Highlighting -= _baseChart_Highlighting;
				_baseChart.MouseRightButtonDown -= _baseChart_MouseRightButtonDown;
			}
		}

		/// <summary>
		/// All three flags are true, so every call turns on autoscale, resets both axes and
		/// recalculates the scale.
		/// </summary>
		protected void RescaleSeries()
		{
			bool triggerAutoScale = true;
			bool triggerResetScale = true;
			bool triggerRecalcuateScale = true;

			if (triggerAutoScale)
			{
				_baseChart.AxisX.AutoScale = true;
				_baseChart.AxisY.AutoScale = true;
			}

			if (triggerResetScale)
			{
				_baseChart.AxisX.ResetScale();
				_baseChart.AxisY.ResetScale();
			}

			if (triggerRecalcuateScale)
			{
				_baseChart.RecalculateScale();
			}
		}

		/// <summary>
		/// Pins the X axis to the widget timerange, converted into the current timezone, for a
		/// valid result outside design mode on DateTime-labelled charts. The scroll view is logged
		/// before and after.
		/// </summary>
		protected void ApplyMinMaxOnXAxis(IElement element)
		{
			LogXAxisScrollRange("ApplyMinMaxOnXAxis started");

			#region #Adjust min max according to the dates; once the interaction mode change from selection to view, zooming
			if (element.DataResult != null
				&& element.DataResult.IsValid
				&& element.DataResult.InteractionMode != InteractionMode.Design
				&& _baseChart.AxisX.Labels.Format == AxisFormat.DateTime)	// execluded pie chart since it has numeric value on X axis
			{
				DateTime adjustedMin = TimeZoneInfo.ConvertTime(WidgetManager.Timerange.StartTime, CurrentTimezone.Instance.TimeZoneInfo);
				DateTime adjustedMax = TimeZoneInfo.ConvertTime(WidgetManager.Timerange.EndTime, CurrentTimezone.Instance.TimeZoneInfo);
				Logger.Instance.Information(Priority.Low, "Set AxisX range to " + adjustedMin + " - " + adjustedMax);
				_baseChart.AxisX.Min = adjustedMin;
				_baseChart.AxisX.Max = adjustedMax;
			}
			#endregion

			LogXAxisScrollRange("ApplyMinMaxOnXAxis finished");
		}
		#endregion
	}
}
