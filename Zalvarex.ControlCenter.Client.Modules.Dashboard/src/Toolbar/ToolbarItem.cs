/*
 * Hosts one toolbar tile: either a marker control, or a widget configuration's preview with a
 * tooltip chosen by configuration type.
 */
using System.Windows;
using System.Windows.Controls;

using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar
{
  public partial class ToolbarItem : UserControl
  {
    /// <summary>
    /// Set only by the configuration constructor; tiles built from a plain control leave it null.
    /// </summary>
    public IWidgetConfiguration WidgetConfiguration { get; private set; }

    public ToolbarItem(UserControl usercontrol)
    {
      InitializeComponent();
      // The supplied control becomes the Viewbox child, which the toolbar's handlers later look
      // for by type.
      _viewbox.Child = usercontrol;
    }

    public ToolbarItem(IWidgetConfiguration widgetConfiguration)
    {
      this.WidgetConfiguration = widgetConfiguration;
      InitializeComponent();

      // GetPreview's result is cast, so a preview that is not a UserControl throws
      // InvalidCastException.
      _viewbox.Child = (UserControl) widgetConfiguration.GetPreview();
      // Configuration types without a case here get no tooltip.
      switch(widgetConfiguration.ConfigurationType) {
      case WidgetConfigurationType.StandardBulletConfiguration:
        this.ToolTip = Properties.Resources.ToolTipToolbarBullet;
        break;
      case WidgetConfigurationType.StandardCircularGaugeConfiguration:
        this.ToolTip = Properties.Resources.ToolTipToolbarCircularGauge;
        break;
      case WidgetConfigurationType.StandardDigitalGaugeConfiguration:
        this.ToolTip = Properties.Resources.ToolTipToolbarDigitalGauge;
        break;
      case WidgetConfigurationType.StandardLinearGaugeConfiguration:
        this.ToolTip = Properties.Resources.ToolTipToolbarLinearGauge;
        break;
      case WidgetConfigurationType.StandardLineChartConfiguration:
        this.ToolTip = Properties.Resources.ToolTipToolbarLineChart;
        break;
      case WidgetConfigurationType.StandardBarChartConfiguration:
        this.ToolTip = Properties.Resources.ToolTipToolbarBarChart;
        break;
      }
    }
  }
}
