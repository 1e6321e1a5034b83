/*
 * Shows a numeric value on a circular gauge whose scale is coloured by value ranges. Each
 * constructor builds six fixed default ranges before loading the XAML. The widget constructor then
 * sets a help id, resets the gauge properties and binds the gauge to this control. When an element
 * is handled, its scaled ranges, if any, replace the tick set's ranges. Preview mode instead shows
 * a fixed sample value and adds the default ranges. On load and resize, the gauge's X and Y are
 * taken from its actual height and width.
 */
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using QuaneniaSoftware.Windows.Controls.Gauge;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using QuaneniaSoftware.Windows;
using System.Windows.Controls;
using System.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;


namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
    /// <summary>
    /// Provides preview, selecting and saving of a gauge control.
    /// </summary>
    public partial class CircularGauge
    {
        /// <summary>
        /// Six default severity ranges, built in each constructor and read only by ApplyPreviewData
        /// to colour the preview scale.
        /// </summary>
        private List<CircularRange> _defaultRanges;

        #region Constructors (2) 

        /// <summary>
        /// Constructor for deserialization purposes.
        /// </summary>
        public CircularGauge()
        {
            // The ranges cover 0 to 100 without gaps: 0-20, 20-30, 30-40, 40-60, 60-80 and 80-100.
            // They are coloured from normal to fatal severity, and each has a 3% start and end
            // extent placed inside the scale.
            _defaultRanges = new List<CircularRange>
            {
               new CircularRange { StartValue = 0, EndValue = 20, Background = Severity.ColorNormal, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 20, EndValue = 30, Background = Severity.ColorHarmless, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 30, EndValue = 40, Background = Severity.ColorWarning, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 40, EndValue = 60, Background = Severity.ColorMinor, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 60, EndValue = 80, Background = Severity.ColorCritical, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 80, EndValue = 100, Background = Severity.ColorFatal, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
            };

            // Loads the XAML and creates the named elements, such as the gauge and its tick set,
            // that the other members use.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="analyseMode">The <see cref="AnalyseMode"/>, in which this UserControl is used.</param>
        /// <param name="widgetManager">The <see cref="WidgetManager"/> that is using this UserControl.</param>
        public CircularGauge(AnalyseMode analyseMode, WidgetManager widgetManager)
            : base(analyseMode, widgetManager, AnalyseControlType.CircularGauge)
        {
            // Same six contiguous ranges as in the parameterless constructor, from 0 to 100 and
            // coloured by rising severity.
            _defaultRanges = new List<CircularRange>
            {
               new CircularRange { StartValue = 0, EndValue = 20, Background = Severity.ColorNormal, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 20, EndValue = 30, Background = Severity.ColorHarmless, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 30, EndValue = 40, Background = Severity.ColorWarning, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 40, EndValue = 60, Background = Severity.ColorMinor, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 60, EndValue = 80, Background = Severity.ColorCritical, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
               new CircularRange { StartValue = 80, EndValue = 100, Background = Severity.ColorFatal, StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3), ScalePlacement = ScalePlacement.Inside},
            };

            // Must run before the gauge is used below, because _circularGauge exists only once the
            // XAML has been loaded.
            InitializeComponent();

            _helpId = "WI1002";

            // Deserialize default values.
            ResetGaugeProperties();

            // Binds the gauge to this control, so bindings on the gauge resolve against this
            // control's properties.
            _circularGauge.DataContext = this;
        }
		#endregion Constructors
        #region Event Handling (4) 

        /// <summary>
        /// Handles the <see cref="UIElement.DragOver"/> event.
        /// </summary>
        private void OnGaugeDragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Handles the <see cref="UIElement.Drop"/> event.
        /// </summary>
        private void OnGaugeDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Handles the <see cref="FrameworkElement.Loaded"/> and <see cref="FrameworkElement.SizeChanged"/> event of the UserControl.
        /// </summary>
        private void UpdateLayout(object sender, RoutedEventArgs e)
        {
            // Adapt diameter to grid-size.
            _circularGauge.X = _circularGauge.ActualHeight;
            _circularGauge.Y = _circularGauge.ActualWidth;
        }
        #endregion Event Handling 

        /// <see cref="DataWidget.AnalyseControlStrategy.AnalyseControls.AnalyseControlGaugeBase.HandleRanges"/>
        protected override bool HandleRanges(IElement element)
        {
            // If the base handling rejects the element, stop here and return false without
            // touching the tick set's ranges.
            if(!base.HandleRanges(element))
                return false;

            // check for scaled values
            if (element.ElementInfo.ScaledRanges != null)
            {
                // Clearing first makes the scaled ranges replace the current ones instead of
                // adding to them. An empty ScaledRanges list leaves the scale with no ranges. A
                // null list skips this block and keeps whatever ranges were already set.
                _circularGaugeTickSet.Ranges.Clear();
                foreach (var range in element.ElementInfo.ScaledRanges)
                {
                    // Only the bounds and the brush come from the element. Extent and placement
                    // match the default ranges, so scaled and default scales look alike.
                    var newRange = new CircularRange()
                    {
                        StartValue = range.Start,
                        EndValue = range.End,
                        StartExtent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                        EndExtent = QuaneniaSoftware.Windows.Unit.Percentage(3),
                        ScalePlacement = ScalePlacement.Inside,
                        Background = range.ColorBrush
                    };

                    _circularGaugeTickSet.Ranges.Add(newRange);
                }
            }
            // Returns true whenever the base accepts the element, whether or not scaled ranges
            // were applied.
            return true;
        }

        /// <summary>
        /// <see cref="DataWidget.BaseStrategy.IControlPreview.ApplyPreviewData"/>.
        /// </summary>
        public override void ApplyPreviewData()
        {
            // typical error-severity but depends on custom range-settings and error-calculation
            base.ApplyPreviewData();

            // Fixed sample value and unit for the preview. With the default ranges, 42.17 lies in
            // the 40-60 band.
            DisplayValue = 42.17;
            Unit = "%";
            // Severity is set to NORMAL directly and is not derived from the sample value or its
            // range.
            ElementSeverity.CurrentSeverity = Severity.NORMAL;

            // The same CircularRange instances from _defaultRanges are added to the tick set, not
            // copies.
            foreach (var range in _defaultRanges)
            {
                _circularGaugeTickSet.Ranges.Add(range);
            }
        }
    }
}
