/*
 * Contract for writing state into an XML node and loading it back, with a template flag.
 */
using System.Xml;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface ISerializeable
    {
        void Load(XmlNode data, bool templateOnly);
        void Save(XmlNode data);
    }
}
