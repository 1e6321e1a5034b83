using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Commands;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Services.Logger;
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls
{
    /// <summary>
    /// Represents a textlabelbox
    /// </summary>
    public partial class TextLabelBox : AnalyseControlBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextLabelBox"/> class. 
        /// </summary>
        /// <param name="analyseMode"> The analyse Mode.</param>
        /// <param name="widgetManager">the widgetManager</param>
        public TextLabelBox(AnalyseMode analyseMode, WidgetManager widgetManager)
            : base(analyseMode, widgetManager, AnalyseControlType.TextLabelBox)
        {
            // Unlike LineChart, no help id is set here.
            InitializeComponent();
        }
    }
}
