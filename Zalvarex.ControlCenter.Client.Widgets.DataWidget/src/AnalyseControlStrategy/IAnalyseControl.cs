/*
 * The contract between the data widget and a control that shows elements. Elements are added,
 * removed and renamed through it, and their data and info changes are passed in. The control
 * supplies its UserControl, ribbon groups, help id and a colour for each element key, and Destroy
 * ends its use.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy
{
	/// <summary>
	/// What the widget manager asks of the control that draws the elements.
	/// </summary>
	public interface IAnalyseControl
	{
		string HelpId { get; }
		AnalyseControlType AnalyseControlType { get; }
		IElement CurrentElement { get; }
		bool NeedFullResult { get; }
		bool SupportMultipleElements { get; }
		List<Group> RibbonGroups { get; }

		bool AddElement(IElement element);
		bool RemoveElement(IElementBasics elementBasics);
		bool RemoveAllElements();
		UserControl GetAnalyseControl();
		bool UpdateData(IElement element);
		bool HandleElementInfoChanged(IElement element);
		void UpdateElementName(IElement element);
		void ApplyPreviewData();
		SolidColorBrush GetElementColor(string elementBasicsKey);
		void Destroy();
	}
}
