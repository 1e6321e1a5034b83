using System;
using System.Windows.Threading;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy
{
	/// <summary>
	/// Carries the element info whose detection finished or whose data changed, with the dispatcher
	/// object the element was created on.
	/// </summary>
	public class PollDefinitionInfoEventArgs : EventArgs
	{
		private readonly DispatcherObject _dispatcherObject;

		public PollDefinitionInfoEventArgs(DispatcherObject dispatcherObject)
		{
			_dispatcherObject = dispatcherObject;
		}

		public DispatcherObject DispatcherObject
		{
			get { return _dispatcherObject; }
		}

		public PollDefinitionElementInfo PollDefinitionElementInfo { get; set; }
	}
}
