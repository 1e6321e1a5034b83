/*
 * A shared MEF-exported factory that produces ISpace parts. CreatePart and Load both return a new
 * default Space and ignore their arguments, so nothing is read from the XML node.
 */
using System.Xml;
using System.ComponentModel.Composition;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Widgets.Space.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.Space
{
    #region Factory class
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(Zalvarex.ControlCenter.Client.Components.IComponentFactory<ISpace>))]
    public class SpaceFactory : Zalvarex.ControlCenter.Client.Components.IComponentFactory<ISpace>
    {
        #region IComponentFactory Members

        public ISpace CreatePart(object obj)
        {
            return new Space();
        }
        #endregion

        #region IComponentFactory Members


        public ISpace Load(XmlNode xmlNode)
        {
            return new Space();
        }
        #endregion

    }
    #endregion
}
