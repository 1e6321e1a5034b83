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
        /// Stays -1 when the one-argument constructor is used; it is set only through the second
        /// constructor, and the widget factory reads it as the analyse control to start with.
        /// </summary>
        private int _analyseControlTypeId = -1;
        public int AnalyseControlTypeId
        {
            get { return _analyseControlTypeId; }
        }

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
