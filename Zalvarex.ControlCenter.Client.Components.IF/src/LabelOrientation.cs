/*
 * Sides a label can sit on, plus None; Left is the enum's default value.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public enum LabelOrientation
    {
        Left,
        Right,
        Top,
        Bottom,
        None
    }
}
