namespace QuaneniaSoftware.Windows.Controls.TreeListView.Themes {

	/// <summary>
	/// Provides a base class for all common theme themes.
	/// </summary>
	public abstract class TreeListViewCommonDictionary : TreeListViewBaseDictionary {}
}
