/*
 * Drives a vertical linear gauge and draws its coloured range bands beside the scale. HandleRanges
 * rebuilds the bands from an element's scaled ranges: it defers first to the base class and clears
 * old bands, then maps open-ended ranges onto the gauge's Minimum or Maximum. ApplyPreviewData
 * shows a fixed sample value with six built-in bands. UpdateLayout copies the control's rendered
 * size into the gauge's X and Y units.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.Gauge;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Utility;
using GaugeUnit = QuaneniaSoftware.Windows.Unit;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
    public partial class LinearGaugeVertical : AnalyseControlGaugeBase
    {
        #region Member
        /// <summary>
        /// Six adjoining preview bands cover 0–20, 20–30, 30–40, 40–60, 60–80 and 80–100, coloured
        /// from normal to fatal severity. They share the band shape that HandleRanges gives real
        /// ranges: 5 % ascents, opposite scale placement and a 25 left margin.
        /// </summary>
        private List<LinearRange> _defaultRanges = new List<LinearRange>
                {
                    new LinearRange
                        {
                            StartValue = 0,
                            EndValue = 20,
                            Background = Severity.ColorNormal,
                            ScalePlacement = ScalePlacement.Opposite,
                            EndAscent = GaugeUnit.Percentage(5),
                            StartAscent = GaugeUnit.Percentage(5),
                            Margin = new Thickness(25, 0, 0, 0)
                        },
                    new LinearRange
                        {
                            StartValue = 20,
                            EndValue = 30,
                            Background = Severity.ColorHarmless,
                            ScalePlacement = ScalePlacement.Opposite,
                            EndAscent = GaugeUnit.Percentage(5),
                            StartAscent = GaugeUnit.Percentage(5),
                            Margin = new Thickness(25, 0, 0, 0)
                        },
                    new LinearRange
                        {
                            StartValue = 30,
                            EndValue = 40,
                            Background = Severity.ColorWarning,
                            ScalePlacement = ScalePlacement.Opposite,
                            EndAscent = GaugeUnit.Percentage(5),
                            StartAscent = GaugeUnit.Percentage(5),
                            Margin = new Thickness(25, 0, 0, 0)
                        },
                    new LinearRange
                        {
                            StartValue = 40,
                            EndValue = 60,
                            Background = Severity.ColorMinor,
                            ScalePlacement = ScalePlacement.Opposite,
                            EndAscent = GaugeUnit.Percentage(5),
                            StartAscent = GaugeUnit.Percentage(5),
                            Margin = new Thickness(25, 0, 0, 0)
                        },
                    new LinearRange
                        {
                            StartValue = 60,
                            EndValue = 80,
                            Background = Severity.ColorCritical,
                            ScalePlacement = ScalePlacement.Opposite,
                            EndAscent = GaugeUnit.Percentage(5),
                            StartAscent = GaugeUnit.Percentage(5),
                            Margin = new Thickness(25, 0, 0, 0)
                        },
                    new LinearRange
                        {
                            StartValue = 80,
                            EndValue = 100,
                            Background = Severity.ColorFatal,
                            ScalePlacement = ScalePlacement.Opposite,
                            EndAscent = GaugeUnit.Percentage(5),
                            StartAscent = GaugeUnit.Percentage(5),
                            Margin = new Thickness(25, 0, 0, 0)
                        }
                };
        #endregion

        #region Constructor
        /// <summary>
        /// Only builds the XAML content; no base settings, help id, gauge reset or data context are
        /// set on this path.
        /// </summary>
        public LinearGaugeVertical()
        {
            InitializeComponent();
        }

        public LinearGaugeVertical(AnalyseMode analyseMode, WidgetManager widgetManager)
        : base(analyseMode, widgetManager, AnalyseControlType.LinearGaugeVertical)
        {
            InitializeComponent();
            _helpId = "WI1000";
            // Resets the gauge before the data context is set, so the gauge's bindings start from
            // the reset values.
            ResetGaugeProperties();
            // necessary to get the ActualHeight and ActualWidth values!
            _linearGaugeVertical.DataContext = this;
        }

        /// <summary>
        /// Copies the rendered height into X and the rendered width into Y; a control rendered 300
        /// high and 80 wide gets X = 300 and Y = 80.
        /// </summary>
        private void UpdateLayout(object sender, RoutedEventArgs e)
        {
            _linearGaugeVertical.X = (GaugeUnit)_linearGaugeVertical.ActualHeight;
            _linearGaugeVertical.Y = (GaugeUnit)_linearGaugeVertical.ActualWidth;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false when the base class rejects the element or no scaled ranges exist. Because
        /// the bands are cleared before the null check, a missing range list leaves the gauge with
        /// no bands at all.
        /// </summary>
        protected override bool HandleRanges(IElement element)
        {
            if (!base.HandleRanges(element)) return false;

            _linearGaugeTickSet.Ranges.Clear();

            // Could be the case when there are no Ranges configured ...!
            if (element.ElementInfo.ScaledRanges == null) return false;

            // Ranges are handled in list order, and each becomes one band styled the same way as
            // the preview bands.
            foreach (Range range in element.ElementInfo.ScaledRanges)
            {
                var linearRange = new LinearRange();

                // The first range that is open at the top (End is double.MaxValue) or runs past
                // Maximum is cut off at Maximum. It is then added and the method returns at once,
                // so any ranges after it are never drawn. With Maximum 100, the ranges
                // [MinValue..20], [20..50], [50..MaxValue] give the bands Minimum–20, 20–50 and
                // 50–100.
                if (range.End == double.MaxValue || range.End > Maximum)
                {
                    linearRange.StartValue = range.Start;
                    linearRange.EndValue = Maximum;
                    linearRange.ScalePlacement = ScalePlacement.Opposite;
                    linearRange.Background = range.ColorBrush;
                    linearRange.StartAscent = GaugeUnit.Percentage(5);
                    linearRange.EndAscent = GaugeUnit.Percentage(5);
                    linearRange.Margin =new Thickness(25, 0, 0, 0);
                    _linearGaugeTickSet.Ranges.Add(linearRange);

                    return true;
                }
                else if (range.Start == double.MinValue)
                {
                    // A range that is open at the bottom starts at the gauge's Minimum instead of
                    // double.MinValue. Its End is kept as given, because the branch above has
                    // already dealt with an End past Maximum.
                    linearRange.StartValue = Minimum;
                    linearRange.EndValue = range.End;
                    linearRange.ScalePlacement = ScalePlacement.Opposite;
                    linearRange.Background = range.ColorBrush;
                    linearRange.StartAscent = GaugeUnit.Percentage(5);
                    linearRange.EndAscent = GaugeUnit.Percentage(5);
                    linearRange.Margin = new Thickness(25, 0, 0, 0);
                    _linearGaugeTickSet.Ranges.Add(linearRange);
                }
                else
                {
                    // Closed ranges that fit under Maximum are copied unchanged; their Start is
                    // not checked against Minimum.
                    linearRange.StartValue = range.Start;
                    linearRange.EndValue = range.End;
                    linearRange.ScalePlacement = ScalePlacement.Opposite;
                    linearRange.Background = range.ColorBrush;
                    linearRange.StartAscent = GaugeUnit.Percentage(5);
                    linearRange.EndAscent = GaugeUnit.Percentage(5);
                    linearRange.Margin = new Thickness(25, 0, 0, 0);
                    _linearGaugeTickSet.Ranges.Add(linearRange);
                }
            }

            return true;
        }

        /// <summary>
        /// Shows a sample reading of 9.12 % at normal severity, which falls inside the first
        /// default band (0–20). The default band objects are appended to whatever bands the tick
        /// set already holds; they are not copied.
        /// </summary>
        public override void ApplyPreviewData()
        {
            base.ApplyPreviewData();

            DisplayValue = 9.12;
            Unit = "%";
            ElementSeverity.CurrentSeverity = Severity.NORMAL;
            foreach (var defaultRange in _defaultRanges)
            {
                _linearGaugeTickSet.Ranges.Add(defaultRange);
            }
        }
        #endregion
    }
}
