/*
 * Drives a line chart analyse control. It hands the XAML chart and grid to the base class, rebinds
 * series data when an element's data result changes, and decides whether a zoom range on the X
 * axis should be reported. AssignChartBase and AssignGridBase set _baseChart and _baseGrid.
 * ShouldNotifyZoomChanged later reads the axis format and bounds through _baseChart.
 * UpdateDataResultRelatedProperties finds the element's series in _elementSeriesDict by its basics
 * key. ShouldNotifyZoomChanged returns true only for a date-formatted axis whose zoom range lies
 * inside the DateTime range and differs from the axis by 5 or more at one edge.
 */
using ChartFX.WPF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Services.Logger;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
    /// <summary>
    /// Represents a LineChart-Analysecontrol
    /// </summary>
    public partial class LineChart : AnalyseControlChartBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineChart"/> class. 
        /// </summary>
        /// <param name="analyseMode"> The analyse Mode.</param>
        /// <param name="widgetManager">The widgetManager</param>
        public LineChart(AnalyseMode analyseMode, WidgetManager widgetManager)
            : base(analyseMode, widgetManager, AnalyseControlType.LineChart)
        {
            // InitializeComponent creates the named XAML elements _chart and _grid, which the two
            // Assign overrides hand to the base class.
            InitializeComponent();
            _helpId = "WI10";
        }

        /// <summary>
        /// Assign the chart base
        /// </summary>
        /// <returns><c>true</c> if successful</returns>
        protected override bool AssignChartBase()
        {
            // Always succeeds, so the base class can rely on _baseChart being this control's
            // chart.
            _baseChart = _chart;
            return true;
        }

        /// <summary>
        /// Assign the grid base
        /// </summary>
        /// <returns><c>true</c> if successful</returns>
        protected override bool AssignGridBase()
        {
            _baseGrid = _grid;
            return true;
        }

        /// <summary>
        /// Update all properties with element's new dataresult
        /// </summary>
        /// <param name="element"> Specify element</param>
        /// <returns> <c>true</c> if successful</returns>
        protected override bool UpdateDataResultRelatedProperties(IElement element)
        {
            // The base update runs first; if it fails, no series are touched and false is
            // returned.
            if (!base.UpdateDataResultRelatedProperties(element))
                return false;

            // Series are stored per basics key; an element with no entry returns false even though
            // the base update has already run.
            string basicKey = element.ElementInfo.Basics.BuildBasicsKey();
            if (!_elementSeriesDict.ContainsKey(basicKey))
                return false;

            List<SeriesAttributes> seriesAttributes = _elementSeriesDict[basicKey];
            // One element can own several series, and each gets the same data result.
            foreach (SeriesAttributes seriesAttribute in seriesAttributes)
            {
                // A null or invalid data result clears ItemsSource so the series is left with no
                // data source.
                if (element.DataResult != null && element.DataResult.IsValid)
                {
                    seriesAttribute.BindingPath = element.DataResult.BindingPath;
                    // The X binding path is reassigned only when it differs, while the Y path is
                    // set every time.
                    if (seriesAttribute.BindingPathX != element.DataResult.BindingPathX)
                        seriesAttribute.BindingPathX = element.DataResult.BindingPathX;

                    seriesAttribute.ItemsSource = element.DataResult.ScaledDataCollection;
                }
                else
                {
                    seriesAttribute.ItemsSource = null;
                }
            }

            // X axis min and max are applied on every call that passes the key lookup, including
            // when the sources were just cleared.
            ApplyMinMaxOnXAxis(element);

            return true;
        }

        /// <summary>
        /// Check, if zooming is allowed
        /// </summary>
        /// <param name="zoomedMin">The zoomed minimum</param>
        /// <param name="zoomedMax">The zoomed maximum</param>
        /// <param name="zoomedMinDate">The zoomed minimum as date</param>
        /// <param name="zoomedMaxDate">The zoomed maximum as date</param>
        /// <returns><c>true</c> if successful</returns>
        protected override bool ShouldNotifyZoomChanged(double zoomedMin,
                                                        double zoomedMax,
                                                        out DateTime zoomedMinDate,
                                                        out DateTime zoomedMaxDate)
        {
            // On every false return below, zoomedMinDate and zoomedMaxDate keep the values the
            // base call assigned.
            if (!base.ShouldNotifyZoomChanged(zoomedMin, zoomedMax, out zoomedMinDate, out zoomedMaxDate))
                return false;

            /* We do not allow to zoom when the chart's format isnt DateTime */
            if (_baseChart.AxisX.Labels.Format != AxisFormat.DateTime)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No zooming when Axis Format != DateTime");
                return false;
            }

            // The four extreme double values are rejected for both ends before any range test.
            if (zoomedMax == double.MinValue)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMax == double.MinValue==" + double.MinValue);
                return false;
            }

            if (zoomedMax == double.MaxValue)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMax == double.MaxValue==" + double.MaxValue);
                return false;
            }

            if (zoomedMin == double.MinValue)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMin == double.MinValue==" + double.MinValue);
                return false;
            }

            if (zoomedMin == double.MaxValue)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMin == double.MaxValue==" + double.MaxValue);
                return false;
            }

            // The whole DateTime range expressed as doubles; only zoom values inside it reach
            // DoubleToDate below.
            double doubleDateMin = DataUnit.DateToDouble(DateTime.MinValue);
            double doubleDateMax = DataUnit.DateToDouble(DateTime.MaxValue);

            if (zoomedMax < doubleDateMin || zoomedMax > doubleDateMax)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMax out of range for DateTime: " + zoomedMax.ToString());
                return false;
            }

            if (zoomedMin < doubleDateMin || zoomedMin > doubleDateMax)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMin out of range for DateTime: " + zoomedMin.ToString());
                return false;
            }

            zoomedMinDate = DataUnit.DoubleToDate(zoomedMin);
            zoomedMaxDate = DataUnit.DoubleToDate(zoomedMax);


            // Axis bounds as doubles, compared below against the raw zoomedMin and zoomedMax.
            double axisMin = DataUnit.DateToDouble((DateTime)_baseChart.AxisX.Min);
            double axisMax = DataUnit.DateToDouble((DateTime)_baseChart.AxisX.Max);

            Logger.Instance.Information(Priority.Low, "DEBUG DataUnit.DateToDouble(_baseChart.AxisX.Min)=" + axisMin);
            Logger.Instance.Information(Priority.Low, "DEBUG DataUnit.DateToDouble(_baseChart.AxisX.Max)=" + axisMax);

            // Axis bounds as dates, used only to clamp the zoom dates.
            DateTime axisMinDate = DataUnit.DoubleToDate((double)_baseChart.AxisX.Min);
            DateTime axisMaxDate = DataUnit.DoubleToDate((double)_baseChart.AxisX.Max);

            Logger.Instance.Information(Priority.Low, "DEBUG DataUnit.DoubleToDate(_baseChart.AxisX.Min)=" + axisMinDate);
            Logger.Instance.Information(Priority.Low, "DEBUG DataUnit.DoubleToDate(_baseChart.AxisX.Max)=" + axisMaxDate);

            // Clamping keeps the zoom dates inside the axis: an end past the axis end is pulled
            // back to it, and a start before the axis start is moved up to it.
            if (axisMaxDate < zoomedMaxDate)
                zoomedMaxDate = axisMaxDate;

            if (axisMinDate > zoomedMinDate)
                zoomedMinDate = axisMinDate;

            Logger.Instance.Information(Priority.Low, "DEBUG Possible zooming from " + zoomedMinDate + " to " + zoomedMaxDate);

            // A zoom range identical to the axis range means nothing changed.
            if (zoomedMin == axisMin && axisMax == zoomedMax)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: zoomedMin == axisMin==" + zoomedMin + " && axisMax == zoomedMax==" + zoomedMax);
                return false;
            }

            // Tolerance test on the doubles: axisMin 100, axisMax 200, zoomedMin 103, zoomedMax
            // 198 give differences of 3 and 2 in both directions, all below 5, so no zoom is
            // reported; zoomedMin 110 would pass this test.
            if (zoomedMin - axisMin < 5 && axisMax - zoomedMax < 5 && axisMin - zoomedMin < 5 && zoomedMax - axisMax < 5)
            {
                Logger.Instance.Information(Priority.Low, "DEBUG No Action: (zoomedMin - axisMin)=" + (zoomedMin - axisMin) + ", (axisMax - zoomedMax)=" + (axisMax - zoomedMax));
                return false;
            }

            Logger.Instance.Information(Priority.Low, "DEBUG Allow zooming from " + zoomedMinDate + " to " + zoomedMaxDate);
            return true;
        }
    }
}
