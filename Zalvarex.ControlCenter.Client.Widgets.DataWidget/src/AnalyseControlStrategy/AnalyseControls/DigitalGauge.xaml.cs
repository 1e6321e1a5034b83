using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using ChartFX.WPF;
using System.Windows.Controls;
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
    /// <summary>
    /// Provides preview, selecting and saving of a gauge control.
    /// </summary>
    public partial class DigitalGauge
    {
        #region Constructors (2) 

        /// <summary>
        /// Constructor for deserialization purposes.
        /// </summary>
        public DigitalGauge()
        {
            // This constructor sets no help topic and no DataContext, so bindings inside the
            // readout have no source.
            InitializeComponent();            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="analyseMode">The <see cref="AnalyseMode"/>, in which this UserControl is used.</param>
        /// <param name="widgetManager">The <see cref="WidgetManager"/> that is using this UserControl.</param>
        public DigitalGauge(AnalyseMode analyseMode, WidgetManager widgetManager)
            : base(analyseMode, widgetManager, AnalyseControlType.DigitalGauge)
        {
            // The named readout exists only after this call.
            InitializeComponent();
			#endregion Constructors
            // Help topic shown for this control.
            _helpId = "WI0003";

           // The readout binds to this control's DisplayValue and Unit.
           _digitalGauge.DataContext = this;
        }

        /// <summary>
        /// <see cref="DataWidget.BaseStrategy.IControlPreview.ApplyPreviewData"/>.
        /// </summary>
        public override void ApplyPreviewData()
        {
            base.ApplyPreviewData();

            // Sample reading of 23.47 GB for preview. Unlike the dial, no bands are involved.
            DisplayValue = 23.47;
            Unit = "GB";
            // Preview severity is set directly and is not derived from the sample value.
            ElementSeverity.CurrentSeverity = Severity.NORMAL;
        }
    }
}
