using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.TreeListView.Themes {
	/// <summary>
	/// Provides a base class for all TreeListView theme dictionaries.
	/// </summary>
	public abstract class TreeListViewBaseDictionary : ThemedResourceDictionary {
		
		/// <summary>
		/// The theme group name.
		/// </summary>
		public const string GroupName = "TreeListView";
		
		/// <summary>
		/// Returns the theme group name.
		/// </summary>
		public override string Group { get { return GroupName; } }
	}
}
