namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types
{
    public class ConfigurationControlCombination
    {
        private WidgetConfigurationType _widgetConfigurationType;
        public WidgetConfigurationType WidgetConfigurationType
        {
            get { return _widgetConfigurationType; }
            set { _widgetConfigurationType = value; }
        }

        /// <summary>
        /// Stays -1 when the one-argument constructor is used. No member here reads it back, so it
        /// is set only through the second constructor.
        /// </summary>
        private int _analyseControlTypeId = -1;

        /// <summary>
        /// Leaves the analysis control id at its default of -1.
        /// </summary>
        public ConfigurationControlCombination(WidgetConfigurationType widgetConfigurationType)
        {
            _widgetConfigurationType = widgetConfigurationType;
        }

        public ConfigurationControlCombination(WidgetConfigurationType widgetConfigurationType, int analyseControlTypeId)
        {
            _widgetConfigurationType = widgetConfigurationType;
            _analyseControlTypeId = analyseControlTypeId;
        }
    }
}
