/*
 * Element kinds; None is -1, so PollDefinition is 0.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types
{
	public enum ElementType
	{
		None = -1,
		PollDefinition,
		Node
	}
}
