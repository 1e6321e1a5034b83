/*
 * Keeps one shared list of the standard widget configuration types.
 */
using System.Collections.Generic;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF
{
    public class ConfigurationTypes
    {
        /// <summary>
        /// Holds six of the eight enum values, leaving out DummyConfiguration and DetailTable;
        /// being public, static and not readonly, it can be changed or replaced by any caller.
        /// </summary>
        public static List<WidgetConfigurationType> CurrentWidgetConfigurationTypes = new List<WidgetConfigurationType>()
        {
            WidgetConfigurationType.StandardBulletConfiguration,
            WidgetConfigurationType.StandardCircularGaugeConfiguration,
            WidgetConfigurationType.StandardDigitalGaugeConfiguration,
            WidgetConfigurationType.StandardLinearGaugeConfiguration,
            WidgetConfigurationType.StandardLineChartConfiguration,
            WidgetConfigurationType.StandardBarChartConfiguration,

        };

    }
}
