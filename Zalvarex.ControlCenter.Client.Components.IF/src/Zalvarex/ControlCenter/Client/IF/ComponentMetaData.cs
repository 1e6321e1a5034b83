/*
 * Metadata view through which an import reads an export's component Type.
 */
namespace Zalvarex.ControlCenter.Client.IF
{
    public interface ComponentMetaData
    {
        Components.IF.ComponentType Type { get; }
    }
}
