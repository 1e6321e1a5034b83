/*
 * Three message levels, valued 0 to 2 in order.
 */
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types
{
	public enum StandardMessageType
	{
		Info,
		Warning,
		Error
	}
}
