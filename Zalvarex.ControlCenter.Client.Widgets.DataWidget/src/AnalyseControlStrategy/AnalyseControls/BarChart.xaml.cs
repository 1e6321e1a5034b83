/*
 * Bar-chart control that binds each element's chart series to its scaled data and labels the X
 * axis from that data. It also turns a zoom gesture over the numbered categories into a date range
 * taken from the grouped statistical values. The base class works on the chart and grid handed to
 * it by AssignChartBase and AssignGridBase, and keeps the element and series dictionaries used
 * here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ChartFX.WPF;

using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
	/// <summary>
	/// Interaction logic for BarChart.xaml
	/// </summary>
	public partial class BarChart : AnalyseControlChartBase
	{
		public BarChart()
		{
			InitializeComponent();
		}

		public BarChart(AnalyseMode analyseMode, WidgetManager widgetManager)
			: base(analyseMode, widgetManager, AnalyseControlType.BarChart)
		{
			InitializeComponent();
			_helpId = "WI11";
		}


		protected override void InitializeChart()
		{
			base.InitializeChart();
		}

		protected override bool AssignChartBase()
		{
			// Hands the chart declared in the XAML to the base class, which performs its chart
			// work through _baseChart.
			_baseChart = _chart;
			return true;
		}

		protected override bool AssignGridBase()
		{
			_baseGrid = _grid;
			return true;
		}

		protected override bool UpdateDataResultRelatedProperties(IElement element)
		{
			if (!base.UpdateDataResultRelatedProperties(element))
				return false;

			// Series are found by the element's basics key; an element with no registered series
			// is rejected.
			var key = element.ElementInfo.Basics.BuildBasicsKey();
			if (!_elementSeriesDict.ContainsKey(key))
				return false;

			List<SeriesAttributes> seriesList = _elementSeriesDict[key];
			foreach (SeriesAttributes series in seriesList)
			{
				// A missing or invalid result clears the series so that earlier bars are not left
				// on the chart.
				if (element.DataResult != null && element.DataResult.IsValid)
				{
					series.BindingPath = element.DataResult.BindingPath;
					series.ItemsSource = element.DataResult.ScaledDataCollection;
					// X-axis label i is written from XLabel(i); when an element has several series
					// the same labels are written again for each one.
					for (int i = 0; i < element.DataResult.Count; i++)
					{
						_chart.AxisX.Labels.Items[i] = element.DataResult.XLabel(i);
					}
				}
				else
					series.ItemsSource = null;
			}
			return true;
		}

		protected override bool SimulateZoomAllowed(MouseButtonEventArgs e)
		{
			if (!base.SimulateZoomAllowed(e))
				return false;
			// Zoom is offered only if at least one element has more than one value to narrow down
			// to.
			foreach (IElement element in _elementDict.Values)
			{
				if (element.DataResult != null)
				{
					if (element.DataResult.Count > 1)
						return true;
				}
			}
			return false;
		}

		protected override bool ShouldNotifyZoomChanged(double zoomedMin, double zoomedMax, out DateTime zoomedMinDate, out DateTime zoomedMaxDate)
		{
			if (!base.ShouldNotifyZoomChanged(zoomedMin, zoomedMax, out zoomedMinDate, out zoomedMaxDate))
				return false;

			if (_baseChart.AxisX.Labels.Format != AxisFormat.Number)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No zooming when Axis Format != Number");
				return false;
			}

			// Bounds are category positions and are rounded up: a drag from 2.3 to 4.6 becomes 3
			// to 5. A reversed pair is widened by one on each side, so 5 and 3 become 4 and 4,
			// while 7 and 3 become 6 and 4 and are rejected by the next check.
			zoomedMax = Math.Ceiling(zoomedMax);
			zoomedMin = Math.Ceiling(zoomedMin);
			Logger.Instance.Information(Priority.Low, "DEBUG Arranged: zoomedMin=" + zoomedMin + ", zoomedMax=" + zoomedMax);
			if (zoomedMin > zoomedMax)
			{
				zoomedMin -= 1;
				zoomedMax += 1;
				Logger.Instance.Information(Priority.Low, "DEBUG Adjusted: zoomedMin=" + zoomedMin + ", zoomedMax=" + zoomedMax);
			}
			if (zoomedMax < zoomedMin)
			{
				Logger.Instance.Information(Priority.Low, "DEBUG No zooming when zoomedMax < zoomedMin");
				return false;
			}

			// Only the first element that has a data result decides; every path inside the loop
			// past the null check returns.
			foreach (IElement element in _elementDict.Values)
			{
				if (element.DataResult == null)
				{
					Logger.Instance.Information(Priority.Low, "DEBUG Ignore element " + element.BuildElementKey() + " since it has no data result");
					continue;
				}
				List<StatisticalValueGrouped> values =
					element.DataResult.ScaledDataCollection as List<StatisticalValueGrouped>;
				if (values == null)
				{
					Logger.Instance.Information(Priority.Low, "DEBUG Do not zoom since the element has no values");
					return false;
				}
				// Positions 1 to Count cover every value, so this selection is not a zoom.
				if (zoomedMin == 1 && zoomedMax == values.Count)
				{
					Logger.Instance.Information(Priority.Low, "DEBUG Do not zoom since minX==1 and maxX==values.Count==" + values.Count);
					return false;
				}
				double minX = DataUnit.DateToDouble((DateTime)_baseChart.AxisX.Min);
				double maxX = DataUnit.DateToDouble((DateTime)_baseChart.AxisX.Max);
				// Shifted to zero-based, bounds equal to the current axis minimum and maximum mean
				// the view already shows this range.
				if (zoomedMin - 1 == minX && maxX == zoomedMax - 1)
				{
					Logger.Instance.Information(Priority.Low,
						"DEBUG No Action: zoomedMin == axisMin==" + zoomedMin + " && axisMax == zoomedMax==" + zoomedMax);
					return false;
				}
				if (zoomedMin == double.MinValue || zoomedMin == double.MaxValue || zoomedMax == double.MinValue ||
					zoomedMax == double.MaxValue)
				{
					Logger.Instance.Information(Priority.Low, "DEBUG Do not zoom since either minX or maxX is either double.MinValue or double.MaxValue");
					return false;
				}
				// Positions are 1-based, so one is subtracted and indices past the end are
				// clamped. Example: positions 3 to 5 over 4 values give indices 2 and 3, and the
				// zoom runs from the StartInterval of value 2 to the EndInterval of value 3.
				int fromIndex = (int)zoomedMin - 1;
				int toIndex = (int)zoomedMax - 1;
				if (fromIndex >= values.Count)
					fromIndex = values.Count - 1;
				if (toIndex >= values.Count)
					toIndex = values.Count - 1;
				if (fromIndex < 0 || toIndex < 0)
					return false;
				Logger.Instance.Information(Priority.Low, "DEBUG Use value indices from " + fromIndex + " to " + toIndex);
				StatisticalValueGrouped fromValue = values[fromIndex];
				StatisticalValueGrouped toValue = values[toIndex];
				zoomedMinDate = fromValue.StartInterval;
				zoomedMaxDate = toValue.EndInterval;
				Logger.Instance.Information(Priority.Low, "DEBUG Allow zooming from " + zoomedMinDate + " to " + zoomedMaxDate);
				return true;
			}
			Logger.Instance.Information(Priority.Low, "DEBUG Do not zoom");
			return false;
		}
	}
}
