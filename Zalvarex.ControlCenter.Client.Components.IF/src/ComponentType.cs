/*
 * Lists the kinds of component a component reports through its Type.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public enum ComponentType
    {
        DataWidget,
        NodeList,
        Space,
		Memo
    }
}
