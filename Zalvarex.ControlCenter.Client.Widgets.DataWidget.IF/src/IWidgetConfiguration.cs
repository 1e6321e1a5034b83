/*
 * Defines the numbered kinds of widget configuration and the contract every configuration fulfils:
 * it reports its kind, shows itself, supplies a preview control, and gains or loses poll
 * definitions as elements, beside the many component interfaces it inherits.
 */
using System.Windows;
using System.Windows.Controls;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Model;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF
{
    /// <summary>
    /// The values are int-backed and grouped by range: bullet and gauges take 1 to 4, line and bar
    /// charts 1001 and 1002, and the detail table 2001.
    /// </summary>
    public enum WidgetConfigurationType : int
    {
        DummyConfiguration = 0,
		StandardBulletConfiguration = 1,
        StandardCircularGaugeConfiguration = 2,
        StandardDigitalGaugeConfiguration = 3,
        StandardLinearGaugeConfiguration = 4,
        StandardLineChartConfiguration = 1001,
        StandardBarChartConfiguration = 1002,
        /// <summary>
        /// The table of one poll definition's values that an Alt-drop onto a dashboard creates.
        /// </summary>
        DetailTable = 2001
    }

    public interface IWidgetConfiguration : IComponent, ITimerange, ISerializeable, ITimeslider, ILabelOptions, IRibbon, IViewMode, IZoomable, IModifyable, System.ComponentModel.INotifyPropertyChanged, IActivator, IPropertyView
    {
        WidgetConfigurationType ConfigurationType { get; }

        void Show();
        UserControl GetPreview();
        void AddElement(PollDefinition pollDefinition);
        void RemoveElement(PollDefinition pollDefinition);
        void RemoveAllElements();
    }
}
