using System;
using System.ComponentModel.Composition;
using System.Xml;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget
{
	/// <summary>
	/// MEF gives one shared factory to every importer. It keeps no state between calls.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof(IComponentFactory<IWidgetConfiguration>))]
	public class WidgetConfigurationFactory : IComponentFactory<IWidgetConfiguration>
	{
		/// <summary>
		/// Takes a ConfigurationControlCombination: its configuration type, and its analyse control
		/// when one is given, else the configuration type's first control.
		/// </summary>
		public IWidgetConfiguration CreatePart(object obj)
		{
			ConfigurationControlCombination combination = obj as ConfigurationControlCombination;
			WidgetConfigurationType configurationType = combination != null
				? combination.WidgetConfigurationType
				: WidgetConfigurationType.DummyConfiguration;
			AnalyseControlType analyseControlType = combination != null && combination.AnalyseControlTypeId >= 0
				? (AnalyseControlType)combination.AnalyseControlTypeId
				: WidgetConfiguration.GetDefaultAnalyseControlType(configurationType);
			return new WidgetConfiguration(configurationType, analyseControlType);
		}

		/// <summary>
		/// Rebuilds a saved widget from its Data node and shows it, as the dashboard shows a widget
		/// only after creating it.
		/// </summary>
		public IWidgetConfiguration Load(XmlNode xmlNode)
		{
			WidgetConfigurationType configurationType = WidgetConfigurationType.DummyConfiguration;
			if (xmlNode != null && xmlNode.Attributes[Const.XML_ATTR_WIDGET_CONFIGURATION_TYPE] != null)
			{
				Enum.TryParse(xmlNode.Attributes[Const.XML_ATTR_WIDGET_CONFIGURATION_TYPE].Value, out configurationType);
			}
			WidgetConfiguration widget = new WidgetConfiguration(configurationType, WidgetConfiguration.GetDefaultAnalyseControlType(configurationType));
			if (xmlNode != null)
			{
				widget.Load(xmlNode, false);
			}
			widget.Show();
			return widget;
		}
	}
}
