namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types
{
	/// <summary>
	/// Kinds of monitored element.
	/// </summary>
	public enum ElementType
	{
		PollDefinition,
		Node
	}
}
