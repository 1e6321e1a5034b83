// Stand-in for the control suite's shared base: an element that takes visual children from its collections.
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Media {
	/// <summary>An element whose collections add and remove its visual children.</summary>
	public interface IVisualParent {
		void AddVisualChild(Visual child);
		void RemoveVisualChild(Visual child);
	}
}
