/*
 * Declares an element that holds element info, a data result and request parameters together with
 * messages and a severity. It reports through three events: when info detection completes, when
 * info changes, and when a problem occurs.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;
using Zalvarex.ControlCenter.Client.Utility;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy
{
	public interface IElement
	{
		List<WidgetMessage> WidgetMessages { get; set; }
		IElementInfo ElementInfo { get; set; }
		IDataResult DataResult { get; set; }
		IRequestParams RequestParams { get; set; }
		Severity Severity { get; set; }

		/// <summary>
		/// Both info events use PollDefinitionInfoEventArgs, while ElementProblemOccurred uses
		/// plain EventArgs.
		/// </summary>
		event EventHandler<PollDefinitionInfoEventArgs> ElementInfoDetectionCompleted;
		event EventHandler<PollDefinitionInfoEventArgs> ElementInfoChanged;
		event EventHandler ElementProblemOccurred;

		void StartElementInfoDetection();
		void Destroy();
		string BuildElementKey();
	}
}
