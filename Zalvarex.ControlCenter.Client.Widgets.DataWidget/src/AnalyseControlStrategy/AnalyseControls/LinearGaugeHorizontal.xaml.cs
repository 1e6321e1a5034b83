/*
 * Shows a value on a horizontal linear gauge whose colored bands come from an element's scaled
 * ranges. The constructor loads the components, resets the gauge properties and makes this control
 * the gauge's DataContext. HandleRanges rebuilds the band list from ScaledRanges and clamps
 * open-ended bounds to Minimum and Maximum. ApplyPreviewData fills in a sample value, a unit and
 * fixed bands for a preview. UpdateLayout sets the gauge's X and Y units from its rendered size.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Utility;
using QuaneniaSoftware.Windows.Controls.Gauge;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
    public partial class LinearGaugeHorizontal : AnalyseControlGaugeBase
    {
        #region DefaultGauge

        /// <summary>
        /// Six fixed bands that cover 0 to 100 with widths of 20, 10, 10, 20, 20 and 20. Their
        /// colors run in severity order from normal to fatal, and ApplyPreviewData reads them.
        /// Every band uses the same styling that HandleRanges gives to real ranges: After scale
        /// placement, 3 percent start and end ascents, and a -35 bottom margin.
        /// </summary>
        readonly List<LinearRange> _defaultRanges = new List<LinearRange>
                                                            {
                                                                new LinearRange
                                                                    {
                                                                        StartValue = 0,
                                                                        EndValue = 20,
                                                                        Background = Severity.ColorNormal,
                                                                        ScalePlacement = ScalePlacement.After,
                                                                        EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d)
                                                                    },
                                                                new LinearRange
                                                                    {
                                                                        StartValue = 20,
                                                                        EndValue = 30,
                                                                        Background = Severity.ColorHarmless,
                                                                        ScalePlacement = ScalePlacement.After,
                                                                        EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d)
                                                                    },
                                                                new LinearRange
                                                                    {
                                                                        StartValue = 30,
                                                                        EndValue = 40,
                                                                        Background = Severity.ColorWarning,
                                                                        ScalePlacement = ScalePlacement.After,
                                                                        EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d)
                                                                    },
                                                                new LinearRange
                                                                    {
                                                                        StartValue = 40,
                                                                        EndValue = 60,
                                                                        Background = Severity.ColorMinor,
                                                                        ScalePlacement = ScalePlacement.After,
                                                                        EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d)
                                                                    },
                                                                new LinearRange
                                                                    {
                                                                        StartValue = 60,
                                                                        EndValue = 80,
                                                                        Background = Severity.ColorCritical,
                                                                        ScalePlacement = ScalePlacement.After,
                                                                        EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d)
                                                                    },
                                                                new LinearRange
                                                                    {
                                                                        StartValue = 80,
                                                                        EndValue = 100,
                                                                        Background = Severity.ColorFatal,
                                                                        ScalePlacement = ScalePlacement.After,
                                                                        EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                                                                        Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d)
                                                                    }
                                                            };

        #endregion DefaultGauge

        #region Constructor

        /// <summary>
        /// Only loads the XAML components. Unlike the other constructor, it neither resets the
        /// gauge properties nor sets the gauge's DataContext.
        /// </summary>
        public LinearGaugeHorizontal() { InitializeComponent(); }

        public LinearGaugeHorizontal(AnalyseMode analyseMode, WidgetManager widgetManager)
            : base(analyseMode, widgetManager, AnalyseControlType.LinearGaugeHorizontal)
        {
            // Must come before the lines below, because they use the named gauge element that it
            // sets up.
            InitializeComponent();
            _helpId = "WI1000";
            // Sets the gauge properties to their starting state before the gauge is bound to this
            // control on the next line.
            ResetGaugeProperties();
            // Makes bindings on _linearGauge resolve against this control's properties, such as
            // DisplayValue and Unit.
            _linearGauge.DataContext = this;
        }

        #endregion Constructor

        #region HandleMethodes

        /// <summary>
        /// Rebuilds the gauge's bands from the element's ScaledRanges. It returns false when the
        /// base check fails, and then the bands stay as they were. It also returns false when
        /// ScaledRanges is null, and by then the bands are already cleared, so the gauge shows
        /// none. Otherwise it returns true.
        /// </summary>
        protected override bool HandleRanges(IElement element)
        {
            if (!base.HandleRanges(element))
                return false;
            // Clearing here keeps bands from a previously handled element from staying on the
            // gauge next to the new ones.
            _linearGaugeTickSet.Ranges.Clear();

            if (element.ElementInfo.ScaledRanges == null)
                return false;
            foreach (Range range in element.ElementInfo.ScaledRanges)
            {
                var linearRange = new LinearRange();

                // A range that is open above (End is double.MaxValue) or that runs past Maximum is
                // cut off at Maximum. For example, with Maximum 100 the range 80..MaxValue becomes
                // 80..100. The method returns right after adding this band, so any ranges later in
                // the list are not added.
                if (range.End == double.MaxValue
                    || range.End > Maximum)
                {
                    linearRange.StartValue = range.Start;
                    linearRange.EndValue = Maximum;
                    linearRange.ScalePlacement = ScalePlacement.After;
                    linearRange.Background = range.ColorBrush;
                    linearRange.StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3);
                    linearRange.EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3);
                    linearRange.Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d);
                    _linearGaugeTickSet.Ranges.Add(linearRange);
                    return true;
                }
                // A range that is open below gets its start moved to Minimum. For example, with
                // Minimum 0 the range MinValue..20 becomes 0..20. A range open at both ends is
                // caught by the branch above first, so it keeps double.MinValue as its start.
                if (range.Start == double.MinValue)
                {
                    linearRange.StartValue = Minimum;
                    linearRange.EndValue = range.End;
                    linearRange.ScalePlacement = ScalePlacement.After;
                    linearRange.Background = range.ColorBrush;
                    linearRange.StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3);
                    linearRange.EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3);
                    linearRange.Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d);
                    _linearGaugeTickSet.Ranges.Add(linearRange);
                    continue;
                }
                // A finite range is copied as it is, with the same styling as the clamped cases. A
                // start below Minimum that is not double.MinValue is not clamped here.
                linearRange.StartValue = range.Start;
                linearRange.EndValue = range.End;
                linearRange.ScalePlacement = ScalePlacement.After;
                linearRange.Background = range.ColorBrush;
                linearRange.StartAscent = QuaneniaSoftware.Windows.Unit.Percentage(3);
                linearRange.EndAscent = QuaneniaSoftware.Windows.Unit.Percentage(3);
                linearRange.Margin = new System.Windows.Thickness(0d, 0d, 0d, -35d);
                _linearGaugeTickSet.Ranges.Add(linearRange);
            }
            return true;
        }
        #endregion HandleMethodes

        /// <summary>
        /// Loads sample data for a preview: the value 57.12 with unit "%" and NORMAL severity, then
        /// the six default bands. The bands are appended to whatever the tick set already holds,
        /// because nothing is cleared here. The sample value falls inside the 40..60 band.
        /// </summary>
        public override void ApplyPreviewData()
        {
            base.ApplyPreviewData();
            DisplayValue = 57.12d;
            Unit = "%";
            ElementSeverity.CurrentSeverity = Severity.NORMAL;
            foreach (LinearRange defaultRange in _defaultRanges)
            {
                _linearGaugeTickSet.Ranges.Add(defaultRange);
            }
        }

        /// <summary>
        /// Handler for a routed event, so it re-sizes the gauge each time that event fires.
        /// </summary>
        private void UpdateLayout(object sender, System.Windows.RoutedEventArgs e)
        {
            // X takes the gauge's rendered height and Y its rendered width, each turned into a
            // Unit by an explicit cast.
            _linearGauge.X = (QuaneniaSoftware.Windows.Unit)_linearGauge.ActualHeight;
            _linearGauge.Y = (QuaneniaSoftware.Windows.Unit)_linearGauge.ActualWidth;
        }
    }
}
