// Stand-in for the control suite's shared base: an element that takes logical children from its collections.
namespace QuaneniaSoftware.Windows {
	/// <summary>An element whose collections add and remove its logical children.</summary>
	public interface ILogicalParent {
		void AddLogicalChild(object child);
		void RemoveLogicalChild(object child);
	}
}
