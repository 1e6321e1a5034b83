using QuaneniaSoftware.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents a collection of <see cref="CategoryEditorProperty"/> instances.
	/// </summary>
	public class CategoryEditorPropertyCollection : DeferrableObservableCollection<CategoryEditorProperty> {
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryEditorPropertyCollection"/> class.
		/// </summary>
		public CategoryEditorPropertyCollection() : base() {
		}
	}
}
