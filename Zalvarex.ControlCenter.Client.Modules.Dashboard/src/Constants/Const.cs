/*
 * Holds the literal XML element and attribute names for a dashboard document, grouped by
 * dashboard, panel and widget. Code that reads or writes that markup can use these constants so
 * every place spells the names the same way.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Constants
{
    /// <summary>
    /// With no access modifier the class is internal, so only code in this assembly can use these
    /// constants.
    /// </summary>
    class Const
    {
        #region [ Dashboard ]

        public const string XML_ELEMENT_DASHBOARD = "Dashboard";
        /// <summary>
        /// Name, Version, Layout and Background repeat at several levels, so constants with
        /// different names here hold the same string.
        /// </summary>
        public const string XML_ATTR_DASHBOARD_NAME = "Name";
        public const string XML_ATTR_DASHBOARD_VERSION = "Version";
        public const string XML_ATTR_DASHBOARD_BACKGROUND = "Background";
        public const string XML_ATTR_DASHBOARD_LAYOUT = "Layout";
        public const string XML_ELEMENT_PANELS = "Panels";
        /// <summary>
        /// The panel element's tag is GroupPanel, not Panel.
        /// </summary>
        public const string XML_ELEMENT_PANEL = "GroupPanel";
        public const string XML_ATTR_PANEL_NAME = "Name";
        public const string XML_ATTR_PANEL_TITLE = "Title";
        public const string XML_ATTR_PANEL_LAYOUT = "Layout";
        public const string XML_ATTR_PANEL_BACKGROUND = "Background";
        public const string XML_ELEMENT_WIDGETS = "Widgets";
        public const string XML_ELEMENT_WIDGET = "Widget";
        public const string XML_ATTR_WIDGET_NAME = "Name";
        public const string XML_ATTR_WIDGET_TYPE = "Type";
        public const string XML_ATTR_WIDGET_DATA = "Data";
        public const string XML_ATTR_WIDGET_VERSION = "Version";
        #endregion
    }
}
