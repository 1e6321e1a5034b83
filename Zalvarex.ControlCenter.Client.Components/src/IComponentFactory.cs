using System.Xml;

namespace Zalvarex.ControlCenter.Client.Components
{
    /// <summary>
    /// Defines all methods of a component factory.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IComponentFactory<T>
    {
        /// <summary>
        /// Creates the part.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        T CreatePart(object obj);
        
        /// <summary>
        /// Loads the specified XML node.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        /// <returns></returns>
        T Load(XmlNode xmlNode);
    }
}
