/*
 * Exported through MEF as one shared IComponentFactory<IMemo> that creates Memo instances, either
 * empty or loaded from an XML node.
 */
using System.ComponentModel.Composition;
using System.Xml;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Widgets.Memo.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.Memo {
  [PartCreationPolicy(CreationPolicy.Shared)]
  [Export(typeof(IComponentFactory<IMemo>))]
  public class MemoFactory : IComponentFactory<IMemo> {
    /// <summary>
    /// The argument is ignored; each call returns a new, empty Memo.
    /// </summary>
    public IMemo CreatePart(object obj) {
        return new Memo();
    }

    public IMemo Load(XmlNode xmlNode) {
      var memo = new Memo();
      // A null node gives an empty Memo instead of an error.
      if (xmlNode != null) {
        memo.Load(xmlNode, false);
      }
      return memo;
    }
  }
}
