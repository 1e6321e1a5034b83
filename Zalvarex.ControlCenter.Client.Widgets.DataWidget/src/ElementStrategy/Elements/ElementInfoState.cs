/*
 * Lists the four states that IElementInfo.State can report.
 */
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements
{
	public enum ElementInfoState
	{
		NotExist,
		Exist,
		Design,
		Pending,
	}
}
