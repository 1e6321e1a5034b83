// Own type of the tree list view: its UI Automation peer.
using System.Windows.Automation.Peers;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers {
	/// <summary>
	/// Exposes a <see cref="TreeListView"/> to UI Automation.
	/// </summary>
	public class TreeListViewAutomationPeer : TreeViewAutomationPeer {

		/// <summary>Initializes a new instance of the <see cref="TreeListViewAutomationPeer"/> class.</summary>
		public TreeListViewAutomationPeer(TreeListView owner) : base(owner) {
		}

		/// <summary>Returns the class name.</summary>
		protected override string GetClassNameCore() {
			return "TreeListView";
		}
	}
}
