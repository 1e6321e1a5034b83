/*
 * Contract for an object that exposes the label options it uses by default.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface ILabel
    {
        LabelOptions DefaultLabelOptions { get; }
    }
}
