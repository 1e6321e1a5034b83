/*
 * Declares element info: its basics, a state, messages, scaled ranges and a threshold set. Only
 * Basics and WidgetMessages are settable; State, ScaledRanges and ThresholdSet are read-only here.
 */
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.ElementInfo;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy
{
	public interface IElementInfo
	{
		List<WidgetMessage> WidgetMessages { get; set; }
		IElementBasics Basics { get; set; }
		ElementInfoState State { get; }
		List<Range> ScaledRanges { get; }
		ThresholdSet ThresholdSet { get; }
	}
}
